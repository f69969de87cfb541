/*
 * Moves registered transforms left each LateUpdate while the state is Move and the game is
 * unpaused, at their speed times PlayerControl.PlayerSpeed. Nothing moves until StateChange sets
 * Move.
 */
using UnityEngine;
using System.Collections;

public class SprinterManager : MonoBehaviour {
	public static SprinterManager Instance;
	public enum State{
		Move,
		Stop,
	}
	ArrayList SprinterData = new ArrayList();
	public struct SprinterStruct{
		public Transform tf;
		public float speed;
		public float totallength;
		public bool loop;
	}
	State nowState = State.Stop;
	public float changTime = 1f;
	void Awake(){
		Instance = this;
	}

	public void AddTotalSprinter(Transform tf,float speed,bool loop,float totallength){
		SprinterStruct ss = new SprinterStruct ();
		ss.tf = tf;
		ss.speed = speed;
		ss.totallength = totallength;
		ss.loop = loop;
		SprinterData.Add (ss);
	}
	public void AddSprinter(Transform tf,float speed,bool loop=false,float length=0){
		SprinterStruct ss = new SprinterStruct ();
		ss.tf = tf;
		ss.speed = speed;
		ss.totallength = length;
		ss.loop = loop;
		SprinterData.Add (ss);
	}
	public void StateChange(State state,bool quick){
		nowState = state;
	}
	void LateUpdate(){
		if (nowState == State.Move&&GameData.Pause==false) {
			for (int i =0; i < SprinterData.Count; i++) {
				SprinterStruct ss = (SprinterStruct)SprinterData [i];
				if (ss.tf != null) {
					float ts=1;
					// Only looping entries are also scaled by GameData.AniSpeed.
					if(ss.loop==true){
						ts=GameData.AniSpeed;
					}
				float length = Time.deltaTime * ss.speed * PlayerControl.PlayerSpeed*ts;
				ss.tf.Translate (length * Vector3.left);
					if(ss.loop==true){
						// Looping entries wrap by jumping right by totallength in local space, so
						// a 24-unit strip at x -12.5 lands at 11.5 if its parent is unscaled at
						// the origin.
						if(ss.tf.position.x<-12){
							ss.tf.localPosition+=Vector3.right*ss.totallength;
						}
					}
			} else {
				// Entries with destroyed transforms are dropped, and i-- keeps the shifted next
				// entry from being skipped.
				SprinterData.RemoveAt (i);
				i--;
			}
			}
		}
	}
}
