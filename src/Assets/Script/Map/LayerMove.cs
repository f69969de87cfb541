using UnityEngine;

/// <summary>
///	Layer Control
/// </summary>
[ExecuteInEditMode]
public class LayerMove : MonoBehaviour {
	
	/// <summary>
	///	For Movement;
	/// </summary>
	public float speed;
	public float length;
	public float totallength;
	public bool loop = true;
	
	/// <summary>
	///	Asset only.
	/// </summary>
	public Color lineColor = Color.white;
	
	// Use this for initialization
	void Start () {
		// Also runs in edit mode. Registration is skipped while no SprinterManager instance
		// exists.
		if(SprinterManager.Instance != null){
			SprinterManager.Instance.AddTotalSprinter(transform, speed, loop, totallength);
		}
	}
	
	// Update is called once per frame
	void Update () {}
}
