/*
 * Singleton for the player. Starting the run puts SprinterManager into the Move state. Pause
 * freezes both animators and marks the pause UI as usable. SetAniSpeed copies GameData.AniSpeed
 * onto both animators.
 */
using UnityEngine;

/// <summary>
/// Player Contorl when was playing.
/// </summary>
public class PlayerControl : MonoBehaviour {

    public const float PlayerSpeed = 5f;
    public Transform Path;
    public static PlayerControl _Instance;
	public Transform Frame;
	public Animator Ani;
    public Transform Mod;

    public Animator Ani_Player;


    void Awake()
    {
        _Instance = this;
    }

	// Use this for initialization
	void Start () {
		Play ();
	}

	public void Play () {
        SprinterManager.Instance.StateChange(SprinterManager.State.Move, false);
	}

    public void Pause(bool b)
    {
        GameData.Pause = b;
        Ani.enabled = !b;
        Ani_Player.enabled = !b;

        UIManager._Instance.canPause = true;
    }

    public void SetAniSpeed()
    {
        Ani.speed = GameData.AniSpeed;
        Ani_Player.speed = GameData.AniSpeed;
    }
}
