/*
 * Loads the saved language choice and merges three inspector string tables into one static lookup
 * keyed by table number times 1000 plus row, so other scripts can fetch text in the current
 * language once Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageManager : MonoBehaviour {
	
	public static int NowLanguage;

	[System.Serializable]
	public class LanguageData{
		public string CN;
		public string EN;
		public string JN;
	}
	private static Dictionary<int,LanguageData> languageList;
	public List<LanguageData> SysLanguage;
	public List<LanguageData> ItemLanguage;
	public List<LanguageData> ShopLanguage;

	void Awake(){
		NowLanguage=SaveManager.Load("Language");
		languageList = new Dictionary<int,LanguageData>();
		AddList(1,SysLanguage);
		AddList(2,ItemLanguage);
		AddList(3,ShopLanguage);
		foreach(int i in languageList.Keys){
			// '@' in inspector text stands for a line break.
			languageList[i].EN = languageList[i].EN.Replace('@','\n');
			languageList[i].CN = languageList[i].CN.Replace('@','\n');
			languageList[i].JN = languageList[i].JN.Replace('@','\n');
		}
	}

	void AddList(int head,List<LanguageData> ll){
		for(int i=0;i<ll.Count;i++){
			languageList.Add(head*1000+i,ll[i]);
		}
	}

	public static void SetLanguage(int type){
		NowLanguage = type;
		SaveManager.Save("Language",type);
	}

	public static string GetLanguage(int id){
		// 0 is English, 1 Chinese, 2 Japanese; any other value falls back to English, as does an
		// unsaved choice, which loads as 0.
		switch(NowLanguage){
			case 0: 
			return languageList[id].EN;
			case 1:
			return languageList[id].CN;
			case 2:
			return languageList[id].JN;
		}
		return languageList[id].EN;
	}

	public static LanguageData GetLanguageData(int id){
		return languageList[id];
	}

}
