using UnityEngine;

/// <summary>
/// The endless mode: starts a run and ends it.
/// </summary>
public class InfinityMode : MonoBehaviour {

	public static InfinityMode _Instance;

	void Awake () {
		_Instance = this;
	}

	public void GameStart () {
		UIManager._Instance.StateChange(GameData.StateType.Play);
	}

	public void GameOver () {
		UIManager._Instance.StateChange(GameData.StateType.Over);
	}
}
