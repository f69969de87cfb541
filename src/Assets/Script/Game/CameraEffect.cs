using UnityEngine;

/// <summary>
/// On the main camera: turns its bloom and blur effects on or off.
/// </summary>
public class CameraEffect : MonoBehaviour {

	public Behaviour Bloom;
	public Behaviour Blur;

	public void OpenBloom (bool b) {
		Bloom.enabled = b;
	}

	public void OpenBlur (bool b) {
		Blur.enabled = b;
	}
}
