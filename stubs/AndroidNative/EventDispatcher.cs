// Stand-in for the Android native plugin's event dispatcher: named events, each calling its handlers in order.
using System;
using System.Collections.Generic;

namespace UnionAssets.FLE {
	public class EventDispatcher {
		private Dictionary<string, List<Action>> listeners = new Dictionary<string, List<Action>>();

		public void addEventListener(string eventName, Action handler) {
			if(!listeners.ContainsKey(eventName)) {
				listeners[eventName] = new List<Action>();
			}
			listeners[eventName].Add(handler);
		}

		public void dispatch(string eventName) {
			List<Action> list;
			if(listeners.TryGetValue(eventName, out list)) {
				foreach(Action handler in new List<Action>(list)) {
					handler();
				}
			}
		}
	}
}
