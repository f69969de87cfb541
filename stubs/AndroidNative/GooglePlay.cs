// Stand-in for the Android native plugin's Google Play games: one local player and the leaderboards it submits to.
using System;
using System.Collections.Generic;
using UnionAssets.FLE;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }
public enum GPBoardTimeSpan { ALL_TIME, WEEK, TODAY }
public enum GPCollectionType { GLOBAL, FRIENDS }

public static class SA_Singleton<T> where T : new() {
	public static T instance {
		get {
			if(SA_Singletons.made == null) {
				SA_Singletons.made = new Dictionary<Type, object>();
			}
			if(!SA_Singletons.made.ContainsKey(typeof(T))) {
				SA_Singletons.made[typeof(T)] = new T();
			}
			return (T)SA_Singletons.made[typeof(T)];
		}
	}
}

// The singletons made so far, in one non-generic static field that a reset can reach.
internal static class SA_Singletons {
	internal static Dictionary<Type, object> made;
}

public class GooglePlayerTemplate { public string playerId; public string name; }

public class GPScore { public string playerId; public long score; }

public class GPLeaderBoard {
	// Highest first.
	internal List<GPScore> scores = new List<GPScore>();

	public GPScore GetScore(int rank, GPBoardTimeSpan span, GPCollectionType collection) {
		return rank >= 1 && rank <= scores.Count ? scores[rank - 1] : null;
	}
}

public class GooglePlayConnection : EventDispatcher {
	public static GPConnectionState state;

	public void connect() {
		// Connects at once with no sign-in and dispatches player_connected synchronously, whereas
		// the plugin's connect reaches Google Play and reports back later.
		state = GPConnectionState.STATE_CONNECTED;
		dispatch("player_connected");
	}
}

public class GooglePlayManager : EventDispatcher {
	private const string LOCAL_ID = "local";
	private Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();

	public void SubmitScoreById(string boardId, long score) {
		if(GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) {
			return;
		}
		if(!boards.ContainsKey(boardId)) {
			boards[boardId] = new GPLeaderBoard();
		}
		List<GPScore> scores = boards[boardId].scores;
		GPScore mine = scores.Find(s => s.playerId == LOCAL_ID);
		if(mine == null) {
			mine = new GPScore();
			mine.playerId = LOCAL_ID;
			mine.score = score;
			scores.Add(mine);
		} else if(score > mine.score) {
			mine.score = score;
		}
		scores.Sort((a, b) => b.score.CompareTo(a.score));
	}

	public void LoadTopScores(string boardId, GPBoardTimeSpan span, GPCollectionType collection, int maxResults) {
		// Fetches nothing in this stub: it raises the event at once, and the boards hold only the
		// scores submitted here under the single local player.
		dispatch("score_request_received");
	}

	public GPLeaderBoard GetLeaderBoard(string id) {
		GPLeaderBoard board;
		boards.TryGetValue(id, out board);
		return board;
	}

	public GooglePlayerTemplate GetPlayerById(string id) {
		if(GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED || id != LOCAL_ID) {
			return null;
		}
		GooglePlayerTemplate player = new GooglePlayerTemplate();
		player.playerId = LOCAL_ID;
		player.name = string.IsNullOrEmpty(Environment.UserName) ? "Player" : Environment.UserName;
		return player;
	}

	public void ShowLeaderBoardById(string id) {
		Console.Out.WriteLine("[leaderboard] " + id);
		GPLeaderBoard board = GetLeaderBoard(id);
		for(int rank = 1; board != null && rank <= board.scores.Count; rank++) {
			GPScore score = board.scores[rank - 1];
			GooglePlayerTemplate player = GetPlayerById(score.playerId);
			Console.Out.WriteLine(rank + ". " + (player != null ? player.name : score.playerId) + " " + score.score);
		}
	}
}
