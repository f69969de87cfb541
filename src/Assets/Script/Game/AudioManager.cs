using UnityEngine;

/// <summary>
/// Play Audio.
/// </summary>
public class AudioManager : MonoBehaviour {
	
	public static AudioManager _Instance;
	
	// Use this for initialization
	void Awake () {
		_Instance = this;
	}
	
	/// <summary>
	/// Pitch follows GameData.Speed, so sounds stay in step with the current game speed.
	/// </summary>
	public void PlayAudio(AudioSource s){
      	s.pitch = GameData.Speed;
	    s.Play();
	}

    public void SetAudioSpeed(AudioSource s)
    {
        s.pitch = GameData.Speed;
    }
}
