/*
 * Runs the shop: Awake flattens the five inspector lists into the static ShopItems list, whose
 * indices become the names of the UI slots so clicks map back to items. Load restores each item's
 * state and count from one saved string and applies equipped path, role, scene and music; Save
 * writes that string after each change. GetItem handles a slot click, equipping owned items or
 * opening the buy button, and BuyItem spends gold or hands priceless items to billing. RefreshOne,
 * RefreshGold and RefreshCan redraw the item list, gold digits and affordability badges.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopManager : MonoBehaviour {

	public static ShopManager _Instance;
	public UISprite Gold;
	public Transform Focus;
	public UISprite[] GlodNum;
	public Transform[] Choose;
	public Transform[] ItemsPrefab;
	private Transform ChooseItem;
	public Transform Buy;
	public MeshRenderer[] Path;
	public Transform PathEffect;
	public Transform Scene;
	public Transform[] ShopCan;
	public Transform ShopList;
	private ShopType NowShowType;

	public enum ShopType{
		Item,
		Path,
		Role,
		Scene,
		Music
	}
	public enum EquipState{
		None,
		Have,
		Equip
	}
	[System.Serializable]
	public class ShopItemData{
		public string iconName;
		public ShopType type;
		public int describeID;
		public EquipState state;
		public int cost;
		public int nowCount;
		public Object change;
		public Object addChange;
		public bool OpenEffect;
		public int level;
		public int maxCount = 1;
	}
	/// <summary>
	/// Order is BJ, CH, DJ, JS, YY, and entries are the same objects as in those lists.
	/// </summary>
	public static List<ShopItemData> ShopItems;

	public List<ShopItemData> BJ;
	public List<ShopItemData> CH;
	public List<ShopItemData> DJ;
	public List<ShopItemData> JS;
	public List<ShopItemData> YY;

	public ShopItemData EquipPath;
	public ShopItemData EquipRole;
	public ShopItemData EquipScene;
	public ShopItemData EquipMusic;


	void Awake(){
		_Instance = this;
		ShopItems = new List<ShopItemData>();
		AddShop(BJ);
		AddShop(CH);
		AddShop(DJ);
		AddShop(JS);
		AddShop(YY);
	}
	void AddShop(List<ShopItemData> sp){
		for(int i=0;i<sp.Count;i++){
			ShopItems.Add(sp[i]);
		}
	}

	/// <summary>
	/// Load runs in Start so every Awake, including the language table setup RefreshOne reads, has
	/// already run.
	/// </summary>
	void Start(){
		Load();
		RefreshOne(ShopType.Item);
	}

	public void Init(){
		RefreshOne(NowShowType);
		RefreshGold();
		RefreshCan();
	}

	/// <summary>
	/// Saved format is name|state|count entries joined by '-', keyed by iconName; an iconName
	/// containing either separator, or two items sharing one, breaks parsing or makes Add throw.
	/// Items absent from the string keep their inspector values.
	/// </summary>
	public void Load(){
		string s=SaveManager.LoadString("ShopList");
		Dictionary<string,string> temp = new Dictionary<string,string>();
		if(s!=string.Empty){
			string[] st = s.Split('-');
			for(int i=0;i<st.Length;i++){
				string[] szz = st[i].Split('|');
				temp.Add(szz[0],st[i]);
			}
		}
		for(int i=0;i<ShopItems.Count;i++){
			if(temp.ContainsKey(ShopItems[i].iconName)){
				string[] s2=temp[ShopItems[i].iconName].Split('|');
				ShopItems[i].state = (EquipState)(byte.Parse(s2[1]));
				ShopItems[i].nowCount = int.Parse(s2[2]);
			}
			if(ShopItems[i].state==EquipState.Equip){
				switch(ShopItems[i].type){
					case ShopType.Music:
						EquipMusic=ShopItems[i];
						ChangeMusic ();
					break;
					case ShopType.Path:
						EquipPath=ShopItems[i];
						ChangePath ();
					break;
					case ShopType.Role:
						EquipRole=ShopItems[i];
						ChangeRole ();
					break;
					case ShopType.Scene:
						EquipScene=ShopItems[i];
						ChangeScene ();
					break;
				}
			}
		}
		// Re-saves when the item set differs from what was stored, so new items get entries.
		if(s!=string.Empty&&temp.Count!=ShopItems.Count){
			Save();
		}
	}
	public void Save(){
		string s=string.Empty;
		for(int i=0;i<ShopItems.Count;i++){
			s+=ShopItems[i].iconName+"|";
			s+=(byte)ShopItems[i].state+"|";
			s+=ShopItems[i].nowCount+"-";
		}
		// Drops the trailing '-'; needs at least one item.
		s = s.Substring(0,s.Length-1);
		SaveManager.Save("ShopList",s);
	}

	public void ChooseOne(){
		for(int i=0;i<Choose.Length;i++){
			// Tab order in Choose matches the ShopType values, so the clicked tab's index is its
			// type.
			if(UICamera.lastHit.collider.transform==Choose[i]){
				NowShowType = (ShopType)i;
				Buy.gameObject.SetActive(false);
				ChooseItem = null;
				RefreshOne((ShopType)i);
				Focus.localPosition=new Vector3(Focus.localPosition.x,Choose[i].localPosition.y,Focus.localPosition.z);
				Choose[i].Find("line").gameObject.SetActive(false);
			}else{
				Choose[i].Find("line").gameObject.SetActive(true);
			}
		}
		ShopList.GetComponent<UIPanel>().clipOffset=Vector2.up*-7f;
		ShopList.localPosition=new Vector3(39,-54,0);
		// Disabling SpringPanel stops it from easing the list away from the reset position.
		if(ShopList.GetComponent<SpringPanel>()!=null){
			ShopList.GetComponent<SpringPanel>().enabled=false;
		}
	}

	public void GetItem(){
		ChooseItem = UICamera.lastHit.collider.transform;
		// Slot names hold ShopItems indices, set by RefreshOne.
		int id = int.Parse(ChooseItem.name);
		ShopItemData s = ShopItems[id];
		if(s.type == ShopType.Item){
			if(s.nowCount!=s.maxCount&&s.cost<=GameData.NowGold){
				ShowBuy();
			}else{
				Buy.gameObject.SetActive(false);
			}
		}else{
			// Non-consumables: unowned and affordable opens the buy button; owned is equipped at
			// once, demoting the previously equipped item of that type, which must not be null.
			if(s.state==EquipState.None&&s.cost<=GameData.NowGold){
				ShowBuy();
			}else if(s.state==EquipState.Have){
				s.state = EquipState.Equip;
				switch(s.type){
					case ShopType.Music:
						EquipMusic.state = EquipState.Have;
						EquipMusic = s;
						ChangeMusic ();
					break;
					case ShopType.Path:
						EquipPath.state = EquipState.Have;
						EquipPath = s;
						ChangePath ();
					break;
					case ShopType.Role:
						EquipRole.state = EquipState.Have;
						EquipRole = s;
						ChangeRole ();
					break;
					case ShopType.Scene:
						EquipScene.state = EquipState.Have;
						EquipScene = s;
						ChangeScene ();
					break;
				}
				Save();
				RefreshOne(s.type);
			}else{
				Buy.gameObject.SetActive(false);
			}
		}
	}
	void ChangeRole(){
		Transform t = (Transform)Instantiate(((GameObject)EquipRole.change).transform);
		t.position += PlayerControl._Instance.Frame.position;
		t.parent = PlayerControl._Instance.Frame;
		if(PlayerControl._Instance.Mod!=null)
			Destroy(PlayerControl._Instance.Mod.gameObject);
		PlayerControl._Instance.Mod = t;
		PlayerControl._Instance.Ani_Player=t.GetComponent<Animator>();
		t.name="Role";
	}
	void ChangePath(){
		for(int i=0;i<Path.Length;i++){
			Path[i].material.SetTexture("_MainTex",(Texture2D)EquipPath.change);
			if(i<=3){
				Path[i].transform.Find("Effect").gameObject.SetActive(EquipPath.OpenEffect);
			}
		}
	}

	void ChangeScene(){
		foreach(Transform t in Scene){
			DestroyImmediate(t.gameObject);
		}
		Transform m = (Transform)Instantiate(((GameObject)EquipScene.change).transform);
		m.parent = Scene;
		// PathEffect is expected to hold one child, the previous scene's add-on, which is
		// replaced.
		Destroy(PathEffect.GetChild(0).gameObject);
		Transform p=(Transform)Instantiate(((GameObject)EquipScene.addChange).transform);
		p.parent=PathEffect;
		p.localPosition=Vector3.zero;
	}

	void ChangeMusic(){
		Scene.GetComponent<AudioSource>().clip = (AudioClip)EquipMusic.change;
		if(Scene.GetComponent<AudioSource>().enabled){
			Scene.GetComponent<AudioSource>().Play();
		}
		UIManager._Instance.GetAudio();
	}

	void ShowBuy(){
		Buy.gameObject.SetActive(true);
		Buy.GetComponent<TweenScale>().ResetToBeginning();
		Buy.GetComponent<TweenScale>().PlayForward();
		Buy.position = ChooseItem.Find("Cost").position;
		Buy.localPosition += Vector3.right*90;
	}

	public void BuyItem(){
		ShopItemData item = ShopItems[int.Parse(ChooseItem.name)];
		GameData.Last_Buy=item.iconName;
		if(item.type == ShopType.Item){
			// A cost of -1 marks an item bought through billing rather than gold; no count or gold
			// changes here.
			if(item.cost==-1){
				if(GameData.CanBill){
					GameControl._Instance.BillIt();
				}else{
					GameControl._Instance.BillJuage();
				}
				return;
			}
			item.nowCount++;
			// Gold is not yet deducted, so this hides the button when another purchase would be
			// unaffordable: with 150 gold and cost 100, 100 > 50 hides it; with 250 it stays.
			if(item.nowCount == item.maxCount||item.cost>GameData.NowGold-item.cost){
				Buy.gameObject.SetActive(false);
			}
		}else if(item.state == EquipState.None){
			item.state = EquipState.Have;
			Buy.gameObject.SetActive(false);
		}
		if(item.cost>=0){
			RefreshGold(item.cost);
		}
		RefreshCan();
		RefreshOne(item.type);
		
		Save();
	}

	/// <summary>
	/// Called with no cost just to redraw; gold is saved only when it changes.
	/// </summary>
	public void RefreshGold(int cost=0){
		GameData.NowGold-=cost;
		
		if(cost!=0){
			SaveManager.Save("NowGold",GameData.NowGold);
		}
		string s=GameData.NowGold.ToString();
		for(int i=0;i<5;i++){
			GlodNum[i].spriteName="0";
		}
		for(int i=0;i<GlodNum.Length;i++){
			if(s.Length>i){
				// GlodNum[0] is the ones place: 1234 sets 4, 3, 2, 1 in slots 0 to 3, and slots
				// past the digits stay "0"; digits past the array's length are dropped.
				GlodNum[i].spriteName=s[s.Length-1-i].ToString();
			}
		}
	}
	
	public void RefreshCan(){
		// Bottle sprite by gold: above 30000 A, above 1000 B, else C.
		if(GameData.NowGold>30000){
			Gold.spriteName="PingZi_A";
		}else if(GameData.NowGold>1000){
			Gold.spriteName="PingZi_B";
		}else{
			Gold.spriteName="PingZi_C";
		}
		List<int> s = new List<int>();
		for(int i=0;i<ShopItems.Count;i++){
			// Collects each non-consumable type with at least one unowned item the player can
			// afford.
			if(ShopItems[i].type!=ShopType.Item&&!s.Contains((int)ShopItems[i].type)&&ShopItems[i].state==EquipState.None&&GameData.NowGold>=ShopItems[i].cost){
				s.Add((int)ShopItems[i].type);
			}
		}
		if(s.Count!=0){
			ShopCan[0].gameObject.SetActive(true);
			ShopCan[1].gameObject.SetActive(true);
		}else{
			ShopCan[0].gameObject.SetActive(false);
			ShopCan[1].gameObject.SetActive(false);
		}
		// Starts at 1 because tab 0 is the consumable Item tab, which never gets a badge.
		for(int i=1;i<Choose.Length;i++){
			if(s.Contains(i)){
				Choose[i].Find("can").gameObject.SetActive(true);
			}else{
				Choose[i].Find("can").gameObject.SetActive(false);
			}
		}
	}

	public void RefreshOne(ShopType type){
		List<int> s = new List<int>();
		for(int i=0;i<ShopItems.Count;i++){
			if(ShopItems[i].type==type){
				s.Add(i);
			}
		}
		// Needs no more items of a type than ItemsPrefab slots.
		for(int i=0;i<s.Count;i++){
			ItemsPrefab[i].gameObject.SetActive(true);
			ItemsPrefab[i].name = s[i]+string.Empty;
			ItemsPrefab[i].Find("Icon").GetComponent<UISprite>().spriteName=ShopItems[s[i]].iconName;
			ItemsPrefab[i].Find("Des").GetComponent<UILabel>().text = LanguageManager.GetLanguage(ShopItems[s[i]].describeID);
			ItemsPrefab[i].Find("Equip").gameObject.SetActive(ShopItems[s[i]].state==EquipState.Equip);
			ItemsPrefab[i].Find("Cost").gameObject.SetActive(!(ShopItems[s[i]].state==EquipState.Equip));
			if(ShopItems[s[i]].state==EquipState.Equip){
				ItemsPrefab[i].Find("Cost").gameObject.SetActive(false);
				ItemsPrefab[i].Find("Equip").gameObject.SetActive(true);
			}else if(ShopItems[s[i]].state==EquipState.Have){
				ItemsPrefab[i].Find("Equip").gameObject.SetActive(false);
				ItemsPrefab[i].Find("Cost").gameObject.SetActive(false);
			}else if(ShopItems[s[i]].state==EquipState.None){
				ItemsPrefab[i].Find("Equip").gameObject.SetActive(false);
				ItemsPrefab[i].Find("Cost").gameObject.SetActive(true);
				string mm=ShopItems[s[i]].cost+string.Empty;
				if(mm=="-1"){
					// Text 1009 is row 9 of the system language table.
					ItemsPrefab[i].Find("Cost").GetComponent<UILabel>().text=LanguageManager.GetLanguage(1009);
				}else{
					if(ShopItems[s[i]].type == ShopType.Item){
						mm+="\n";
						if(ShopItems[s[i]].nowCount==ShopItems[s[i]].maxCount){
							// NGUI colour tag turns the count red when the item is at its limit.
							mm += "[FF0000]";
						}
						mm += ShopItems[s[i]].nowCount+"/"+ShopItems[s[i]].maxCount;
					}
					ItemsPrefab[i].Find("Cost").GetComponent<UILabel>().text = mm;
				}
				// Outline colour marks affordability: yellow when the cost exceeds current gold,
				// green otherwise.
				if(ShopItems[s[i]].cost>GameData.NowGold){
					ItemsPrefab[i].Find("Cost").GetComponent<UILabel>().effectColor=Color.yellow;
				}else{
					ItemsPrefab[i].Find("Cost").GetComponent<UILabel>().effectColor=Color.green;
				}
			}
		}
		for(int i=s.Count;i<ItemsPrefab.Length;i++){
			ItemsPrefab[i].gameObject.SetActive(false);
		}
	}
}
