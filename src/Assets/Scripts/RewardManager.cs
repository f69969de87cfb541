/*
 * Runs per-run pickups and power-ups: ShowReward draws items at random without replacement from a
 * bag and spawns their prefabs under RewardRoot, RefreshReward reacts to a collected type by
 * redrawing life or score digits, ending the run or starting a speed effect, and coroutines ramp
 * the global time scale. InitReward resets shared GameData values and refills the bag at run
 * start; ClearReward stops speed effects and removes spawned pickups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RewardManager : MonoBehaviour {
	
	public static RewardManager _Instance;
	public Transform RewardRoot;
	public Transform Reward;
	public Animator RewardAni;
	public Transform Speed;
	public ParticleSystem[] Ring;
	private int save;
	/// <summary>
	/// Calls left before an alone item may spawn again; set to 5 when one spawns.
	/// </summary>
	private int protect;
	public static int RewardProbCount=2;
	public static float RewardProb=0.8f;
	public static int RewardNum=1;
	[System.Serializable]
	public class ItemStruct{
		public Transform prefab;
		public int min;
		public int max;
		public bool add;
		public bool alone;
	}
	public List<ItemStruct> Items;

	private List<ItemStruct> SourceItems=new List<ItemStruct>();
	private List<int> NowItemsIndex=new List<int>();


	void Awake(){
		_Instance = this;
	}

	public void ShowReward(){
		save++;
		protect--;
		// A combo of 30 makes every call spawn; this stays until InitReward resets it to 2.
		if(GameData.NowCombo>=30){
			RewardProbCount = 1;
		}
		// Spawns only on every RewardProbCount-th call: with 2, the first call raises save to 1
		// and skips, the second spawns and resets it.
		if(save>=RewardProbCount){
			for(int i=0;i<RewardNum;i++){
				if(NowItemsIndex.Count==0){
					InitItem();
				}
				if(Random.Range(0f,1f)<RewardProb){
					int index=Random.Range(0,NowItemsIndex.Count);
					ItemStruct b=SourceItems[NowItemsIndex[index]];
					if(b.alone){
						// A blocked alone item is discarded from the bag and ends this call, so
						// remaining draws are skipped.
						if(protect>0){
							NowItemsIndex.RemoveAt(index);
							save=0;
							return;
						}
						protect=5;
					}
					Transform obj=(Transform)Instantiate(b.prefab);
					obj.parent=RewardRoot;
					obj.localPosition=Vector3.zero;
					obj.localScale=Vector3.one;
					NowItemsIndex.RemoveAt(index);
				}
			}
			save = 0;
		}
	}

	public void RefreshReward(RewardJudge.RewardType type,bool add){
		string temp = null;
		switch(type){
			case RewardJudge.RewardType.Candy:
				temp = (GameData.Life-1).ToString();
				RefreshItemUI(type,temp);
				if(GameData.Life!=1&&add){
					RewardAni.SetTrigger("Life");
				}
			break;
			case RewardJudge.RewardType.Wrong:
				GameData.Dead = GameData.DeadType.Wrong;
				JudgeControl._Instance.Judge(false);
				if(GameData.Life!=0){
					temp = (GameData.Life-1).ToString();
					RefreshItemUI(RewardJudge.RewardType.Candy,temp);
				}
			break;
			case RewardJudge.RewardType.Lolly:
				temp = (GameData.Addition-1).ToString();
				RefreshItemUI(type,temp);
				if(GameData.Addition!=1&&add){
					RewardAni.SetTrigger("Score");
				}
			break;
			case RewardJudge.RewardType.Bat:
				if(!GameData.Immune){

					GameData.Life = 1;
					GameData.Dead = GameData.DeadType.Bat;
					JudgeControl._Instance.Judge(false);
				}
			return;
			case RewardJudge.RewardType.Hot:
			case RewardJudge.RewardType.Ice:
				if(add){
					StopAllCoroutines();
					StartCoroutine(SetSpeed(type));
				}
			return;
			case RewardJudge.RewardType.Speed:
				PlayerControl._Instance.SetAniSpeed();
				// Cut-off grows with total speed: Speed 1 and AniSpeed 1 give 0.6, Speed 2 gives
				// 0.8.
				Speed.renderer.material.SetFloat("_CutOff",0.4f+(GameData.Speed+GameData.AniSpeed-1f)/5f);
			break;
		}
	}

	void RefreshItemUI(RewardJudge.RewardType type,string temp){
		for(int i=0;i<temp.Length;i++){
			// Digit children are named by place from the right: for "12" the '1' goes to child 1
			// and the '2' to child 0.
			Reward.Find(type.ToString()+"/"+(temp.Length-1-i)).GetComponent<UISprite>().spriteName=temp[i].ToString();
			Reward.Find(type.ToString()+"/"+(temp.Length-1-i)).gameObject.SetActive(true);
		}
		for(int i=temp.Length;i<3;i++){
			Reward.Find(type.ToString()+"/"+i).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Hot turns the rings on and grants immunity, ramps speed to 2 in 0.5 seconds, holds 5.5
	/// seconds, ramps back to 1 in one second and keeps immunity one more second; Ice ramps to 0.5
	/// and holds 3 seconds.
	/// </summary>
	IEnumerator SetSpeed(RewardJudge.RewardType type){
		float start=1;
		float end=0;
		float time=5.5f;
		if(type==RewardJudge.RewardType.Hot){
			Ring[0].enableEmission = true;
			Ring[1].enableEmission = true;
			GameData.Immune = true;
			end = start*2;
		}else if(type==RewardJudge.RewardType.Ice){
			Ring[0].enableEmission = false;
			Ring[1].enableEmission = false;
			GameData.Immune = false;
			end = 0.5f;
			time = 3f;
		}
		yield return StartCoroutine(ChangeSpeed(GameData.Speed,end,0.5f));
		yield return StartCoroutine(WaitTime(time));
		if(type==RewardJudge.RewardType.Hot){
			Ring[0].enableEmission=false;
			Ring[1].enableEmission=false;
		}
		yield return StartCoroutine(ChangeSpeed(end,start,1));
		ChangeSpeedShow(GameData.Speed);
		yield return StartCoroutine(WaitTime(1));
		GameData.Immune = false;
	}
	IEnumerator ChangeSpeed(float start,float end,float time){
		float t = 0;
		while(t<1){
			if(!GameData.Pause){
				// deltaTime is scaled by the time scale this ramp is changing, and nothing
				// advances while paused.
				t+=Time.deltaTime/time;
				ChangeSpeedShow(Mathf.Lerp(start,end,t));
			}
			yield return null;
		}
	}
	void ChangeSpeedShow(float speed){
		GameData.Speed = speed;
		AudioManager._Instance.SetAudioSpeed(UIManager._Instance.Scene.GetComponent<AudioSource>());
		Time.timeScale = speed;
		// Scaling the fixed step with the time scale keeps physics at the same steps per real
		// second; speed 2 gives 0.04.
		Time.fixedDeltaTime = 0.02f*Time.timeScale;
		Speed.renderer.material.SetFloat("_CutOff",0.4f+(speed+GameData.AniSpeed-1f)/5f);
	}

	public void LuckyAdd(){
		for(int i=0;i<Items.Count;i++){
			if(Items[i].add){
				Items[i].max++;
			}
		}
	}
	public void InitItem(){
		SourceItems.Clear();
		NowItemsIndex.Clear();
		for(int i=0;i<Items.Count;i++){
			int num=Random.Range(Items[i].min,Items[i].max+1);
			for(int j=0;j<num;j++){
				NowItemsIndex.Add(SourceItems.Count);
				SourceItems.Add(Items[i]);
			}
		}
	}

	public void InitReward(){
		RewardProbCount = 2;
		RewardProb = 1f;
		RewardNum = 1;

		GameData.Addition = 1;
		// Bought boosts are consumed: DJ[1] adds to Addition here and DJ[0] to Life below, each
		// then zeroed and saved; two DJ[0] and role level 1 give Life 4.
		if(ShopManager._Instance.DJ[1].nowCount!=0){
			GameData.Addition+=(ShopManager._Instance.DJ[1].nowCount);
			ShopManager._Instance.DJ[1].nowCount=0;
			ShopManager._Instance.Save();
		}

		GameData.Addition += ShopManager._Instance.EquipPath.level;

		GameData.Life = 1;
		if(ShopManager._Instance.DJ[0].nowCount!=0){
			GameData.Life+=(ShopManager._Instance.DJ[0].nowCount);
			ShopManager._Instance.DJ[0].nowCount=0;
			ShopManager._Instance.Save();
		}
		GameData.Life += ShopManager._Instance.EquipRole.level;
		GameData.Speed = 1;
		GameData.AniSpeed = 1;
		PlayerControl._Instance.SetAniSpeed();
		ChangeSpeedShow(1);
		GameData.Immune = false;
		GameData.NowNum = 0;
		GameData.NowCombo = 0;
		GameData.NextGold=0;
		InitItem();
		Reward.Find("Candy/Bite").gameObject.SetActive(false);
		RefreshReward(RewardJudge.RewardType.Candy,true);
		RefreshReward(RewardJudge.RewardType.Lolly,true);
	}
	public void ClearReward(){
		Ring[0].enableEmission = false;
		Ring[1].enableEmission =false;
		StopAllCoroutines();
		ChangeSpeedShow(1);
		GameData.Speed=1;
		GameData.AniSpeed=1;
		PlayerControl._Instance.SetAniSpeed();
		foreach(Transform p in RewardRoot){
			Destroy(p.gameObject);
		}
	}

	IEnumerator WaitTime(float s){
		float t=0;
		// Counts scaled game time, so at speed 2 a 5.5-second wait takes about 2.75 real seconds;
		// paused frames do not count.
		while(t<s){
			if(!GameData.Pause){
				t+=Time.deltaTime;
			}
			yield return null;
		}
	}
}
