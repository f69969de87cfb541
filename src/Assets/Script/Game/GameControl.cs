/*
 * Persistent game controller: on startup it copies saved stats into the static GameData fields,
 * then starts the ad and in-app billing plugins. Later it handles the Back key, purchases,
 * sharing, rating, ad rewards and leaderboards. Purchase and ad callbacks credit gold through
 * UIManager, which must already exist when those events fire. The local score table lives in
 * MyRanks and is stored as one string under the "Rank" key: SaveRank writes it and LoadRank reads
 * it back. OpenRank shows that local table first, then replaces the rows with global scores once
 * the leaderboard answers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnionAssets.FLE;


public class GameControl : MonoBehaviour {

    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

	public static GameControl _Instance;

    /// <summary>
    /// UI rows for the score table. Each row needs "name" and "score" children with a UILabel, and
    /// global results fill rows 0 to 24, so 25 rows are expected.
    /// </summary>
    public Transform[] Rank;//=============================rank==============================
	
	public Transform[] W8Hide;

	public string[] IOSBill;
	/// <summary>
	/// Store product IDs. BillIt buys index 0, 1 or 2, and OnProductPurchased credits them.
	/// </summary>
	public string[] AndroidBill;
	
	private GoogleMobileAdBanner banner;
	/// <summary>
	/// Set once the banner has loaded; AdmobShowBanner does nothing before that.
	/// </summary>
	private bool isReadyBanner;
	/// <summary>
	/// True while a shown banner has not yet paid its reward. OnBannerOpen clears it, so each
	/// showing rewards at most once.
	/// </summary>
	public bool getBanner;
	
	/// <summary>
	/// Set when an interstitial has loaded and cleared when one is opened.
	/// </summary>
	public bool isInterstisial;
	
	public List<RankStruck> MyRanks = new List<RankStruck>();//=======================load rank====================

    /// <summary>
    /// One local record: Count is the play number at which it was set and Num is the score.
    /// </summary>
    public struct RankStruck
    {
        public int Count;
        public int Num;
    }

	void Awake () {

		// Keeps this object, and with it the ad and billing listeners below, alive across scene
		// loads.
		DontDestroyOnLoad (this.gameObject);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 60;
		_Instance = this;
		
		GameData.MaxNum = SaveManager.Load("MaxNum");
		GameData.MaxCombo = SaveManager.Load("MaxCombo");
		GameData.NowGold = SaveManager.Load ("NowGold");
		GameData.MaxGold = SaveManager.Load("MaxGold");
		
		GameData.Dead_Normal = SaveManager.Load("Dead_Normal");
		GameData.Dead_Bat = SaveManager.Load("Dead_Bat");
		GameData.Dead_Touch = SaveManager.Load("Dead_Touch");
		GameData.Dead_Wrong = SaveManager.Load("Dead_Wrong");
		// Plays are not stored but derived from the four death counters; for example 3+1+0+2 gives
		// 6.
		GameData.PlayCount = GameData.Dead_Bat + GameData.Dead_Normal+ GameData.Dead_Touch+ GameData.Dead_Wrong;
		
		GameData.Eat_Candy = SaveManager.Load("Eat_Candy");
		GameData.Eat_Hot = SaveManager.Load("Eat_Hot");
		GameData.Eat_Ice = SaveManager.Load("Eat_Ice");
		GameData.Eat_Lolly = SaveManager.Load("Eat_Lolly");
		GameData.Eat_Wrong = SaveManager.Load("Eat_Wrong");
		GameData.Eat_Score = SaveManager.Load("Eat_Score");
		GameData.Eat_Gold = SaveManager.Load("Eat_Gold");
		
		GameData.Rate = SaveManager.Load("Rate");
		// Both speeds restart at normal on every launch and are not loaded.
		GameData.Speed = 1;
		GameData.AniSpeed = 1;
		// The first-run flag is true while the saved "NewFirst" value is 0.
		GameData.First =  (SaveManager.Load("NewFirst") == 0);
		
		// The plugin is initialised before the banner and interstitial setup that depend on it.
		GoogleMobileAd.Init();
		AdmobBannerInit ();
		AdmobInterstisialsInit ();
		BillInit (); 
	}

	void Start()
	{
		// Called in Start, after every Awake, because LoadRank writes to UI labels and reads the
		// PlayCount computed above.
		LoadRank();
	}

	void Update () {
		
		// Back key: outside play it asks to quit. During play it opens the about/pause panel, or
		// closes it if already paused and UIManager allows closing.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(GameData.nowState != GameData.StateType.Play){
				CloseApp();
			}else if(GameData.Pause == false){
				UIManager._Instance.ShowAbout();
			}else{
				if(UIManager._Instance.canPause){
					UIManager._Instance.CloseAbout();
				}
			}
		}
		
	}
	
	#region CloseApp()
	
	void CloseApp(){
		// The app quits only if the player answers YES in onDialogClose.
		AndroidDialog dialog = AndroidDialog.Create("ε=ε=┌(;￣◇￣)┘", LanguageManager.GetLanguage(1018));
		dialog.OnComplete += onDialogClose;
	}
	
	void onDialogClose(AndroidDialogResult result) {
		if(result == AndroidDialogResult.YES){
			Application.Quit();
		}
	}
	
	#endregion
	
	#region BillIt

	public void BillInit(){
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
		AndroidInAppPurchaseManager.instance.loadStore();
	}
	
	public void BillIt(){
		// Maps the pending item code in GameData.Last_Buy to a store product; any other code buys
		// nothing.
		if(GameData.Last_Buy == "DJ_10"){AndroidInAppPurchaseManager.instance.purchase(AndroidBill[0]);}
		else if(GameData.Last_Buy == "DJ_11"){AndroidInAppPurchaseManager.instance.purchase(AndroidBill[1]);}
			else if(GameData.Last_Buy == "DJ_12"){AndroidInAppPurchaseManager.instance.purchase(AndroidBill[2]);}
		
	}
	
	public void BillJuage(){
		AndroidMessage.Create("Warning", "Store Failed!!!");
	}
	
	public void OnProductPurchased (BillingResult result) {
		if(result.isSuccess){
			// Credits gold by product: the first gives 2000, the second 10000 and the third 50000.
			// Failed results and unmatched SKUs give nothing.
			if(result.purchase.SKU == AndroidBill[0]){
				UIManager._Instance.ChangeGold(2000,true);
			}
			if(result.purchase.SKU == AndroidBill[1]){
				UIManager._Instance.ChangeGold(10000,true);
			}
			if(result.purchase.SKU == AndroidBill[2]){
				UIManager._Instance.ChangeGold(50000,true);
			}
		}
	}

	public void OnBillingConnected (BillingResult result) {
		// Unsubscribes first so a repeated setup event cannot request product details twice.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		if(result.isSuccess) {
			AndroidInAppPurchaseManager.instance.retrieveProducDetails();
			// CanBill stays false until the product details come back successfully.
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
		}
	}

	private static void OnRetriveProductsFinised(BillingResult result) {
		// Purchasing is enabled only after the product details load, and this code never resets
		// the flag.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;
		if(result.isSuccess) {
			GameData.CanBill = true;
		}
	}
	
	#endregion
	
	#region Share
	
	public void Share(){
		StartCoroutine(PostScreenshot());
	}
	
	IEnumerator PostScreenshot() {
		
		// The 20-gold share reward is granted once; then the flag and the Over panel's reward
		// label are cleared, so later shares pay nothing until CanShare is true again.
		if(GameData.CanShare){
			UIManager._Instance.ChangeGold(20,false);
			UIManager._Instance.Over.Find("Share/Label").gameObject.SetActive(false);
			GameData.CanShare = false;
		}
		
		// Waits until rendering has finished so ReadPixels captures the complete frame.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		// Full-screen RGB texture without mipmaps; Apply uploads the read pixels before the
		// texture is shared.
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		string temp = LanguageManager.GetLanguage(1003);
		// The share text is the best score (MaxNum), followed by a localized phrase and the app
		// link.
		AndroidSocialGate.StartShareIntent("Pita", "#Pita# " + GameData.MaxNum + temp + "http://share.example/app" , tex);
		
		Destroy (tex);
	}
	
	#endregion
	
	#region Rate
	
	public void Rate(){
		string title = LanguageManager.GetLanguage(1004);
        string foot = LanguageManager.GetLanguage(1005);
        string appLink = "market://details?id=" + "com.PrivoTia.Pita";

        // Only a RATED result from this popup grants the reward.
        AndroidRateUsPopUp pop = AndroidRateUsPopUp.Create(title, foot, appLink);
        pop.OnComplete += AndroidOnRatePopUpClose;
	}
	
	void AndroidOnRatePopUpClose(AndroidDialogResult result) {
		if(result == AndroidDialogResult.RATED) {
			RateReward();
		} 
	}
	
	void RateReward(){
		// The saved value is always 1. The in-memory Rate is raised to 1 only from 0, so a larger
		// value is kept.
		SaveManager.Save("Rate",1);
		if(GameData.Rate == 0)
			GameData.Rate = 1;
	}

	#endregion
	
	#region Admob

	public void AdmobBannerInit(){
		// Standard banner at bottom centre. The opened and left-application events both go to
		// OnBannerOpen, so either one counts as a click.
		banner = GoogleMobileAd.CreateAdBanner (TextAnchor.LowerCenter, GADBannerSize.BANNER);
		banner.addEventListener ("on_banner_ad_loaded", OnBannerLoad);
		banner.addEventListener ("on_banner_ad_opened", OnBannerOpen);
		banner.addEventListener ("on_banner_ad_left_application", OnBannerOpen);
	}
	
	/// <summary>
	/// Shows or hides the banner and toggles the Over panel's "AD" object to match. Showing also
	/// arms the one-time reward.
	/// </summary>
	public void AdmobShowBanner(bool use){
		if (isReadyBanner) {
			if(use){
				banner.Show();
				getBanner = true;
			}else{
				banner.Hide();
			}
			UIManager._Instance.Over.Find("AD").gameObject.SetActive(use);
		}
	}
	
	public void OnBannerLoad(){
		isReadyBanner = true;
		// A freshly loaded banner stays hidden until a screen asks for it.
		AdmobShowBanner(false);
	}
	
	public void OnBannerOpen(){
		if(getBanner){
			getBanner = false;	
			// Opening a shown banner pays 100 gold, which is saved at once, and then the banner is
			// hidden.
			UIManager._Instance.ChangeGold(100,true);
			SaveManager.Save ("NowGold", GameData.NowGold);
			AdmobShowBanner(false);
		}
	}

	public void AdmobInterstisialsInit(){
		// Preloads the first interstitial; OnInterstisialsOpen preloads the next one after each is
		// shown.
		GoogleMobileAd.LoadInterstitialAd ();
		GoogleMobileAd.addEventListener ("on_interstitial_ad_loaded", OnInterstisialsLoaded);
		GoogleMobileAd.addEventListener ("on_interstitial_ad_opened", OnInterstisialsOpen);
	}
	
	public void OnInterstisialsLoaded(){
		isInterstisial = true;
	}
	
	public void OpenInterstisials(){

		GoogleMobileAd.ShowInterstitialAd ();
	}
	
	public void OnInterstisialsOpen(){
		// Each opened interstitial pays 100 gold and hides the Video object.
		UIManager._Instance.ChangeGold(100,true);
		GoogleMobileAd.LoadInterstitialAd ();
		UIManager._Instance.Video.gameObject.SetActive(false);
		isInterstisial = false;
	}

	#endregion
	
	#region rank
	
	public void LoadRank(){//=====================rank load=======================
		MyRanks.Clear();//=============clear
		// The saved format is Count-Num pairs joined by '|'. For example "6-120|2-80" gives two
		// records: play 6 scored 120 and play 2 scored 80. A malformed pair makes int.Parse throw.
		string ranks = SaveManager.LoadString ("Rank");
		if(ranks != string.Empty)
		{
			string[] sList = ranks.Split('|');
			for (int i = 0; i < sList.Length; i++) 
			{
				string[] temp = sList[i].Split('-');
				RankStruck t = new RankStruck();
				t.Count = int.Parse(temp[0]);
				t.Num = int.Parse(temp[1]);
				MyRanks.Add(t);
			}
		}
        for (int i = 0; i < MyRanks.Count; i++)
		{
            Rank[i].FindChild("score").GetComponent<UILabel>().text = MyRanks[i].Num + string.Empty;
            // The record set at the current play count is highlighted in yellow with the NGUI
            // colour tag.
            if (MyRanks[i].Count == GameData.PlayCount)
			{
                Rank[i].FindChild("name").GetComponent<UILabel>().text = "[FFFF00]" + MyRanks[i].Count + LanguageManager.GetLanguage(1008);
			}
			else
			{

                Rank[i].FindChild("name").GetComponent<UILabel>().text = MyRanks[i].Count + LanguageManager.GetLanguage(1008);
			}
        }
    }

    /// <summary>
    /// Inserts the new record into MyRanks, which is kept sorted by score, highest first.
    /// </summary>
    public void SaveRank(int count, int num)
    {
        RankStruck ranks = new RankStruck();
        ranks.Count = count;
        ranks.Num = num;
        // Appended first so the list grows by one; the shift below then overwrites this last slot.
        MyRanks.Add(ranks);

        for (int i = 0; i < MyRanks.Count; i++)
        {
            RankStruck r = MyRanks[i];
            // Finds the first lower score. Example: [120, 80] plus 100 becomes [120, 80, 100]; at
            // i=1, 80 < 100, so slot 2 takes 80 and slot 1 takes 100, giving [120, 100, 80]. An
            // equal score is not lower, so a tie goes after older records. If no score is lower,
            // the record stays last.
            if (r.Num < ranks.Num)
            {
                for (int k = MyRanks.Count - 1; k > i; k--)
                {
                    MyRanks[k] = MyRanks[k - 1];
                }
                MyRanks[i] = ranks;
                break;
            }
        }

        string s = string.Empty;
        // Only the first 25 records are written, though MyRanks keeps all of them until the next
        // LoadRank.
        for (int i = 0; i < 25; i++)
        {
            if (i < MyRanks.Count)
            {
                s += MyRanks[i].Count + "-" + MyRanks[i].Num + "|";
            }
        }
        if (s.Length != 0)
        {
            // Drops the trailing '|' so LoadRank does not split off an empty pair.
            s = s.Substring(0, s.Length - 1);
        }

        SaveManager.Save("Rank", s);
    }
	
	#endregion
	
	#region SDK
	
	public void RankInit(){
        // Listeners are added before connecting so the connect event is not missed; once
        // connected, the top scores are requested.
        SA_Singleton<GooglePlayConnection>.instance.addEventListener("player_connected", OnPlayerConnected);
        SA_Singleton<GooglePlayManager>.instance.addEventListener("score_request_received", OnScoreListLoaded);
		SA_Singleton<GooglePlayConnection>.instance.connect();
	}
	
	public void OpenRank(){
        UIManager._Instance.Rank.Find("rank/Label").GetComponent<UILabel>().text = LanguageManager.GetLanguage(1015);
        UIManager._Instance.Rank.GetComponent<TweenScale>().PlayForward();
        UIManager._Instance.Rank.GetComponent<TweenPosition>().PlayForward();
		// Local records show at once, and global scores replace them when the leaderboard
		// responds.
		LoadRank ();
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED){
            // When already connected, submits the best score and asks for the global all-time top
            // 25.
            SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(LEADERBOARD_ID, GameData.MaxNum);
            SA_Singleton<GooglePlayManager>.instance.LoadTopScores(LEADERBOARD_ID, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL, 25);
		}else{
			RankInit();
		}
	}
	
	public void CloseRank(){
        UIManager._Instance.Rank.GetComponent<TweenScale>().PlayReverse();
        UIManager._Instance.Rank.GetComponent<TweenPosition>().PlayReverse();
	}
	
	void OnPlayerConnected() {
        GPBoardTimeSpan span = GPBoardTimeSpan.ALL_TIME;
        GPCollectionType collection = GPCollectionType.GLOBAL;
        SA_Singleton<GooglePlayManager>.instance.LoadTopScores(LEADERBOARD_ID, span, collection, 25);

	}
	
	void OnScoreListLoaded(){
        GPLeaderBoard board = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID);
        if (board != null)
		{
            // Leaderboard ranks are 1-based, so rank i fills row i-1. An empty rank clears its
            // row, while a score whose player cannot be resolved leaves the row unchanged.
            for (int i = 1; i <= 25; i++)
			{
                GPScore score = board.GetScore(i,GPBoardTimeSpan.ALL_TIME,GPCollectionType.GLOBAL);
                if (score != null)
				{
                    GooglePlayerTemplate player = SA_Singleton<GooglePlayManager>.instance.GetPlayerById(score.playerId);
                    if (player != null)
					{
                        Rank[i-1].FindChild("name").GetComponent<UILabel>().text = player.name;
                        Rank[i-1].FindChild("score").GetComponent<UILabel>().text= score.score + string.Empty;
                    }
                }
				else
				{
                    Rank[i-1].FindChild("name").GetComponent<UILabel>().text = string.Empty;
                    Rank[i-1].FindChild("score").GetComponent<UILabel>().text = string.Empty;
                }
            }
        }
	}
	
	public void SDKRank(){
        SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(LEADERBOARD_ID);
    }
	
	#endregion
}
