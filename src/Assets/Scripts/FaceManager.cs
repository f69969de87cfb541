/*
 * Plays a tween picked from a face category, each tween at most once per five real-time seconds,
 * staggering successive plays by a start delay that cycles 0, 0.05, 0.1.
 */
using UnityEngine;
using System.Collections.Generic;

public class FaceManager : MonoBehaviour {

	public enum FaceType{
		Happy,
		Sad,
		Record,
		Normal
	}
	public static FaceManager _Instance;
	public TweenPosition[] Happy;
	public TweenPosition[] Sad;
	public TweenPosition[] Normal;
	public TweenPosition Record;
	/// <summary>
	/// Last play time per tween, seeded with 0; a tween listed twice makes Awake's Add throw.
	/// </summary>
	private Dictionary<TweenPosition,float> save=new Dictionary<TweenPosition, float>();
	private float delay;

	void Awake(){
		_Instance = this;
		for(int i=0;i<Happy.Length;i++){
			save.Add(Happy[i],0);
		}
		for(int i=0;i<Sad.Length;i++){
			save.Add(Sad[i],0);
		}
		for(int i=0;i<Normal.Length;i++){
			save.Add(Normal[i],0);
		}
		save.Add(Record,0);
	}

	public void AddFace(FaceType type){
		TweenPosition face=null;
		switch(type){
			case FaceType.Happy:
				face = Happy[Random.Range(0,Happy.Length)];
			break;
			case FaceType.Sad:
				face = Sad[Random.Range(0,Sad.Length)];
			break;
			case FaceType.Normal:
				// Normal faces show only about one time in ten.
				if(Random.Range(0,1f)>0.9f){
					face = Normal[Random.Range(0,Normal.Length)];
				}else{
					return;
				}
			break;
			case FaceType.Record:
				face = Record;
			break;
		}
		if(Time.realtimeSinceStartup-save[face]>5){
			save[face] = Time.realtimeSinceStartup;
			face.delay = delay;
			// Delay goes 0, 0.05, 0.1, then wraps back to 0.
			delay+=0.05f;
			if(delay>0.1f){
				delay=0;
			}
			face.ResetToBeginning();
			face.PlayForward();
		}
	}
}
