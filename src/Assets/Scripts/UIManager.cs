/*
 * Drives every screen of the game's sprite-based interface: the main menu, the play HUD, the
 * game-over panel, the shop, the about and statistics panel (which also serves as the pause
 * screen), the first-run guide and the daily-challenge panel. Awake publishes the instance through
 * _Instance. StateChange is the hub: it hides the panel for the current GameData.nowState, stores
 * the new state, then shows the matching panel. The show paths also fade the scene music and jump
 * sound and set the camera blur. Music and bloom settings go to PlayerPrefs, while scores, gold
 * and death counts go through SaveManager.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// 此脚本控制所有游戏中的UI界面
public class UIManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake to the UIManager that woke; BackMain calls StateChange through it.
	/// </summary>
	public static UIManager _Instance; //实例化
	/// <summary>
	/// Used as the iTween "time" of the slow camera move in CameraPlay(true), so it is a duration
	/// in seconds, not a speed.
	/// </summary>
	public const float CameraSpeed = 60; //动画速度
	
	public Transform Main; //主页面UI
	public Transform Play; //游戏页面UI
	public Transform Over; //结尾页面UI
	public Transform Rank; //排行跳转
	public Transform Shop; //商店跳转
	public Transform Guide; //引导
	public Transform Day; //每日挑战
	public Transform Scene; //场景摄像机
	public Transform Video; //插屏广告
	
	/// <summary>
	/// Extra gap added to Num.localSize.x between neighbouring digit sprites in UpdateBestNum,
	/// UpdateOverNum and InitNowNum.
	/// </summary>
	public int numOffset; //数字偏移量
	public Transform New; //数字部分
	public UISprite Count; //倒计时部分
	public Transform Click; //点击特效
	public Transform[] UIEffect; //UI效果
	/// <summary>
	/// 0 means scene music plays; 1 means it is muted, and MusicToggle is then checked.
	/// </summary>
	public int Music; //音乐数值
	/// <summary>
	/// 0 sends bloom and blur on to the camera; 1 turns them off, and BloomToggle is then checked.
	/// </summary>
	public int Bloom; //辉光数值
	public UIToggle MusicToggle; //音效开关
	public UIToggle BloomToggle; //辉光开关
	public AudioSource JumpAudio; //动作音频(针对移除声音)
	public Transform About; //关于总页面
	public UISprite Num; //数字精灵
	public Transform PS; //提示文字
	public AudioSource CountAudio; //数字变化音频
	/// <summary>
	/// Counts ShowGuide calls. While it equals 1, Update advances the guide on the next mouse
	/// click.
	/// </summary>
	public int GuideStep = 0; //引导步骤
	/// <summary>
	/// While false, ShowAbout opened during Play returns without pausing. CloseAbout clears it.
	/// </summary>
	public bool canPause = true; //游戏中是否可以暂停
	
	/// <summary>
	/// Target y rotation, in degrees, of the about panel's Rotate node. It moves in steps of 90.
	/// </summary>
	private int About_Index = 0; //关于界面索引
	/// <summary>
	/// Armed by InitNowNum and cleared by UpdateNowNum after the first record face, so that face
	/// appears at most once per run.
	/// </summary>
	private bool record = false; //是否打破纪录
	
	/// <summary>
	/// Stores the instance and settles the daily streak before Start runs. Rank, Shop and About are
	/// activated here, and Start shrinks or hides them after a 0.1 s wait.
	/// </summary>
	void Awake(){
		_Instance = this; //实例化
		DayJudge(); //每日挑战判断
		Over.gameObject.SetActive(false); //关闭结尾界面
		Rank.gameObject.SetActive(true); //打开Rank按钮
		Shop.gameObject.SetActive(true); //打开商的按钮
		About.gameObject.SetActive(true); //成就界面
	}
	
	/// <summary>
	/// Runs as a coroutine. It applies the saved audio, bloom and language settings, waits 0.1 s,
	/// then hides Rank and Shop by zero scale and deactivates About. It then either starts the
	/// guide (GameData.First) or shows the main state.
	/// </summary>
	IEnumerator Start () {
		GetAudio(); //获取音频开关
		GetBloom(); //获取辉光开关
		GetLanguage(); //获取语言开关
		yield return new WaitForSeconds(0.1F);
		Rank.localScale = Vector3.zero; //设置为无
		Shop.localScale = Vector3.zero; //设置为无
		About.gameObject.SetActive(false); //隐藏成就界面
		if(GameData.First){ 
			ShowGuide(); //显示指南
		}else{
			StateChange(GameData.StateType.Main); //显示主页面
		}
	}
	
	/// <summary>
	/// Compares today's day of year with the saved one. Example: SDay 119 and today 120 gives day
	/// 1, so CDay grows from 3 to 4 and both keys are saved. A gap of two or more days resets CDay
	/// to 1. So does a negative difference, as across a new year (1 − 365 = −364). The same day
	/// leaves both keys unchanged.
	/// </summary>
	void DayJudge(){
		int nowDay = DateTime.Now.DayOfYear; //当前时间
		int saveDay = SaveManager.Load("SDay"); //保存游玩时间
		int cd = SaveManager.Load("CDay"); //当前第几天
		int day = nowDay - saveDay; //判断日期
		if(day == 1){ //如果是隔天玩
			// Keeps the streak within 1–5: 5 + 1 stays 5, and 0 + 1 becomes 1.
			cd = Mathf.Clamp(cd + 1, 1, 5); //1-5之间
			SaveManager.Save("CDay", cd); //保存每日挑战时间
			SaveManager.Save("SDay", nowDay); //保存游玩日子
		}else if(day == 0){ //如果是同一天
		}else{ //如果差超过1天
			cd = 1; //每日挑战归1
			SaveManager.Save("CDay", cd); //保存每日挑战时间
			SaveManager.Save("SDay", nowDay); //保存游玩日子
		}
		// Days sets how many D sprites ShowDay lights, the label key 1018 + Days, and a 10% per
		// day gold bonus in UpdateOverNum.
		GameData.Days = cd; //播放数字
	}
	
	/// <summary>
	/// Step machine for the first-run guide. Each call increments GuideStep and runs only the
	/// branch for the new value. Calls come from Update (step 1 click), NextGuilde,
	/// FirstSetLanguage, FirstSetBloom and FirstSetBloom2. Step 8 closes the guide, switches to
	/// Main, saves NewFirst and grants 1000 gold through CheckNew. Later calls only increment the
	/// counter.
	/// </summary>
	public void ShowGuide(){
		GuideStep++; //引导+1
		if(GuideStep == 1){ //如果等于1
			// ChangeAudio's third argument is the fade length in seconds, so the jump sound drops
			// to 0.02 over 1 s.
			StartCoroutine(ChangeAudio(JumpAudio, 0.02f, 1)); //调整动作音频
			Guide.gameObject.SetActive(true); //激活引导界面
		}else if(GuideStep == 2){
			Guide.Find("Step1").gameObject.SetActive(true); //激活引导一界面
			// Entry 1000's English, Chinese and Japanese fields fill three labels, because no
			// language has been chosen yet at this step.
			Guide.Find("Step1/Label1").GetComponent<UILabel>().text = LanguageManager.GetLanguageData(1000).EN; //显示英文
			Guide.Find("Step1/Label2").GetComponent<UILabel>().text = LanguageManager.GetLanguageData(1000).CN; //显示中文
			Guide.Find("Step1/Label3").GetComponent<UILabel>().text = LanguageManager.GetLanguageData(1000).JN; //显示日文
		}else if(GuideStep == 3){
			// Each later step fades out the previous step by playing its TweenAlpha backwards,
			// then activates the next step.
			Guide.Find("Step1").GetComponent<TweenAlpha>().PlayReverse(); //隐藏引导一界面
			Guide.Find("Step2").gameObject.SetActive(true); //显示引导二界面
			Guide.Find("Step2/Label").GetComponent<UILabel>().text = LanguageManager.GetLanguage(1001); //显示串游戏玩法
		}else if(GuideStep == 4){ //游戏玩法
			Guide.Find("Step2").GetComponent<TweenAlpha>().PlayReverse(); //隐藏引导二界面
			Guide.Find("Step3").gameObject.SetActive(true); //显示引导三界面
			Guide.Find("Step3/Label").GetComponent<UILabel>().text = LanguageManager.GetLanguage(1002); //显示串设置方法
		}else if(GuideStep == 5){ //设置方法
			Guide.Find("Step3").GetComponent<TweenAlpha>().PlayReverse(); //隐藏引导三界面
			Guide.Find("Step4").gameObject.SetActive(true); //显示引导四界面
			Camera.main.gameObject.SendMessage("OpenBlur", false); //关闭模糊
			// GuildeControl stays enabled from step 5 until step 8 disables it.
			GetComponent<GuildeControl>().enabled = true; //打开提示触发器
		}else if(GuideStep == 6){ //语言选择
			Guide.Find("Step4").GetComponent<TweenAlpha>().PlayReverse(); //隐藏引导四界面
			Guide.Find("Step5").gameObject.SetActive(true); //显示引导五界面
			Camera.main.gameObject.SendMessage("OpenBlur", false); //关闭模糊
		}else if(GuideStep == 7){ //辉光开启方式
			// Steps 5 and 6 forced blur off; from here blur follows the Bloom setting again.
			Camera.main.gameObject.SendMessage("OpenBlur", Bloom == 0); //是否打开模糊
			Guide.Find("Step5").GetComponent<TweenAlpha>().PlayReverse(); //隐藏引导五界面
			Guide.Find("Step6").gameObject.SetActive(true); //显示引导六界面
			Guide.Find("Step6/Label").GetComponent<UILabel>().text = LanguageManager.GetLanguage(1026); //显示串选择难度
		}else if(GuideStep == 8){ //选择难度
			Guide.Find("Step6").GetComponent<TweenAlpha>().PlayReverse(); //隐藏引导六界面
			GetComponent<GuildeControl>().enabled = false; //关闭提示触发器
			Camera.main.gameObject.SendMessage("OpenBlur", Bloom == 0); //是否打开模糊
			Guide.gameObject.SetActive(false); //关闭引导界面
			StateChange(GameData.StateType.Main); //显示主页面
			// Records under NewFirst that the guide finished.
			SaveManager.Save("NewFirst", 1); //改变本地数据
			CheckNew(); //初始金币判断
		}
	}
	
	/// <summary>
	/// Guide button handler. SetLanguage reads the clicked collider's name, so it must be triggered
	/// by a UI click.
	/// </summary>
	public void FirstSetLanguage(){
		SetLanguage(); //设置一次语言
		ShowGuide(); //显示指导
	}
	
	/// <summary>
	/// Always flips the bloom setting, then advances the guide.
	/// </summary>
	public void FirstSetBloom2(){
		SetBloom(); //设置辉光类型
		ShowGuide(); //显示引导
	}
	
	/// <summary>
	/// Flips only when Bloom is nonzero, so a value of 1 becomes 0 (bloom on) and 0 stays. GetBloom
	/// then syncs the toggle.
	/// </summary>
	public void FirstSetBloom(){
		if(Bloom != 0){ //如果是高画质
			SetBloom(); //设置辉光类型
			GetBloom(); //获取辉光类型
		}
		ShowGuide(); //显示引导
	}
	
	/// <summary>
	/// Disabling the clicked button's collider stops a second tap from advancing the guide twice.
	/// </summary>
	public void NextGuilde(){
		UICamera.lastHit.collider.enabled = false; //按钮失效
		ShowGuide(); //显示引导
	}
	
	public void SetAudio(){ //音频数值
		// Flips between 0 and 1: |1−0| = 1 and |1−1| = 0.
		Music = Mathf.Abs(1 - Music); //0和1同时赋值
		PlayerPrefs.SetInt("Music", Music); //记录音频开关
		Scene.GetComponent<AudioSource>().enabled = (Music == 0); //音频开关是否播放场景音乐
	}
	
	public void SetBloom(){ //辉光数值
		// Cycles 0 → 1 → 0; any value above 1 falls back to 0.
		Bloom++; //辉光+1
		if(Bloom > 1){ //如果大于1
			Bloom = 0; //光辉为0
		}
		PlayerPrefs.SetInt("Bloom", Bloom); //记录辉光等级
		Camera.main.gameObject.SendMessage("OpenBloom", Bloom == 0); //是否打开辉光
		Camera.main.gameObject.SendMessage("OpenBlur", Bloom == 0); //是否打开模糊
	}
	
	public void GetAudio(){ //获取音频开关
		// PlayerPrefs.GetInt returns 0 for a missing key, so on first launch music plays.
		Music = PlayerPrefs.GetInt("Music"); //读取音乐状态
		Scene.GetComponent<AudioSource>().enabled = (Music == 0); //音频开关是否播放场景音乐
		MusicToggle.value = Music != 0; //音乐勾是否打开
	}
	
	public void GetBloom(){ //获取辉光开关
		Bloom = PlayerPrefs.GetInt("Bloom"); //读取辉光
		// The toggle is checked when Bloom is 1, the state in which bloom and blur are off.
		BloomToggle.value = Bloom == 1; //是否开启辉光
		Camera.main.gameObject.SendMessage("OpenBloom", Bloom == 0); //是否打开辉光
		Camera.main.gameObject.SendMessage("OpenBlur", Bloom == 0); //是否打开模糊
	}
	
	/// <summary>
	/// The main panel replays its TweenScale forward from the start, while the over panel plays its
	/// own backwards. CloseShop reverses both. Init and RefreshCan prepare the shop's goods and
	/// buttons, and the banner is hidden.
	/// </summary>
	public void ShowShop(){ //显示商店
		if(GameData.nowState == GameData.StateType.Main){ //如果位于主界面
			Main.GetComponent<TweenScale>().ResetToBeginning(); //等级变大归位
			Main.GetComponent<TweenScale>().PlayForward(); //界面等级变大
		}else{ //如果位于结尾界面
			Over.GetComponent<TweenScale>().PlayReverse(); //界面等级变小
		}
		Shop.GetComponent<TweenScale>().PlayForward(); //显示商店
		ShopManager._Instance.Init(); //初始化我的货物
		ShopManager._Instance.RefreshCan(); //判断按钮是否激活
		GameControl._Instance.AdmobShowBanner(false); //关闭广告
	}
	
	public void CloseShop(){ //关闭商店
		if(GameData.nowState == GameData.StateType.Main){ //如果位于主界面
			// Mirror of ShowShop: plays the main panel's scale tween backwards.
			Main.GetComponent<TweenScale>().PlayReverse(); //界面等级大事归零
		}else{ //如果位于结尾界面
			Over.GetComponent<TweenScale>().PlayForward(); //界面等级变大
		}
		Shop.GetComponent<TweenScale>().PlayReverse(); //隐藏商店
	}
	
	/// <summary>
	/// Also the pause screen. In Play it fades the HUD and pauses the player, but opens nothing
	/// while canPause is false.
	/// </summary>
	public void ShowAbout(){ //显示成就介绍
		if(GameData.nowState == GameData.StateType.Main){ //如果位于主界面
			Main.GetComponent<TweenAlpha>().PlayReverse(); //界面等级变小
		}else if(GameData.nowState == GameData.StateType.Play){ //如果位于游戏界面
			if(canPause){
				Play.GetComponent<TweenAlpha>().PlayReverse(); //界面等级变小
				PlayerControl._Instance.Pause(true); //暂停游戏
			}else{
				return; //不执行
			}
		}else if(GameData.nowState == GameData.StateType.Over){ //如果位于结尾界面
			Over.GetComponent<TweenScale>().PlayReverse(); //界面等级变小
		}
		About.GetComponent<TweenAlpha>().PlayForward(); //界面等级变大
		About.gameObject.SetActive(true); //激活成就介绍
		About.Find("Close").gameObject.SetActive(true);
		About.Find("Rotate/Item/PS/Label").GetComponent<UILabel>().text = LanguageManager.GetLanguage(1007); //成就介绍标题
		About.Find("Rotate/Support/S1").GetComponent<UILabel>().text = LanguageManager.GetLanguage(1006); //统计介绍标题
		// One value per line, in this order: play count, deaths by normal, touch, bat and wrong,
		// max combo, max number, max gold.
		About.Find("Rotate/Support/S2").GetComponent<UILabel>().text = GameData.PlayCount + "\n" + GameData.Dead_Normal + "\n" + GameData.Dead_Touch + "\n" + GameData.Dead_Bat + "\n" + GameData.Dead_Wrong + "\n" + GameData.MaxCombo + "\n" + GameData.MaxNum + "\n" + GameData.MaxGold; //统计信息
		// Enables the achievement items' colliders so taps reach ShowTips; CloseAbout disables
		// them again.
		foreach(Transform child in About.Find("Rotate/Item")){ //遍历成就文字界面
			if(child.collider != null){ //如果存在碰撞器
				child.collider.enabled = true; //激活碰撞器
			}
		}
	}
	
	/// <summary>
	/// Traced: from 0 to 90 shows Left and Item and hides Right and Support; from −90 to 0 shows
	/// both arrows and Support and hides Item. Since the arrow that would go further is hidden at
	/// ±90, buttons keep the index within −90..90.
	/// </summary>
	public void ChangeAbout_Right(){ //右滑
		About_Index += 90; //索引+90
		iTween.RotateTo(About.Find("Rotate").gameObject, iTween.Hash("easetype", iTween.EaseType.linear, "y", About_Index, "time", 0.5F)); //旋转
		About.Find("Left").gameObject.SetActive(About_Index >= 0); //成就激活
		About.Find("Right").gameObject.SetActive(About_Index <= 0); //声音激活
		About.Find("Rotate/Item").gameObject.SetActive(About_Index > 0); //隐藏成就
		About.Find("Rotate/Support").gameObject.SetActive(About_Index <= 0); //显示声音
	}
	
	/// <summary>
	/// Traced: from 90 to 0 shows both arrows and Item and hides Support; from 0 to −90 hides Left,
	/// shows Right and Support, and hides Item.
	/// </summary>
	public void ChangeAbout_Left(){ //左滑
		About_Index -= 90; //索引-90
		iTween.RotateTo(About.Find("Rotate").gameObject, iTween.Hash("easetype", iTween.EaseType.linear, "y", About_Index, "time", 0.5F)); //旋转
		About.Find("Left").gameObject.SetActive(About_Index >= 0); //成就激活
		About.Find("Right").gameObject.SetActive(About_Index <= 0); //声明激活
		About.Find("Rotate/Item").gameObject.SetActive(About_Index >= 0); //显示成就
		About.Find("Rotate/Support").gameObject.SetActive(About_Index < 0); //隐藏声音
	}
	
	public void ShowTips(){ //更改提示
		// The clicked object's name is parsed as a language key, so achievement items must carry
		// integer names; otherwise int.Parse throws FormatException.
		PS.Find("Label").GetComponent<UILabel>().text = LanguageManager.GetLanguage(int.Parse(UICamera.lastHit.collider.transform.name));
	}
	
	/// <summary>
	/// In Play it restores the HUD and clears canPause, and StopPause unpauses one second later.
	/// </summary>
	public void CloseAbout(){ //关闭成就介绍
		if(GameData.nowState == GameData.StateType.Main){ //如果位于主界面
			Main.GetComponent<TweenAlpha>().PlayForward(); //界面等级变大
		}else if(GameData.nowState == GameData.StateType.Play){ //如果位于游戏界面
			Play.GetComponent<TweenAlpha>().PlayForward(); //界面等级变大
			canPause = false;
			StartCoroutine(StopPause());
		}else if(GameData.nowState == GameData.StateType.Over){ //如果位于结尾界面
			Over.GetComponent<TweenScale>().PlayForward(); //界面等级变大
		}
		About.Find("Close").gameObject.SetActive(false);
		About.GetComponent<TweenAlpha>().PlayReverse(); //隐藏成就介绍
		foreach(Transform child in About.Find("Rotate/Item")){ //遍历成就文字界面
			if(child.collider != null){ //如果存在碰撞器
				child.collider.enabled = false; //关闭碰撞器
			}
		}
	}
	
	IEnumerator StopPause(){
		yield return new WaitForSeconds(1.0F);
		PlayerControl._Instance.Pause(false); //退出暂停
	}
	
	/// <summary>
	/// Each left click moves the Click particle to the click point, converted through the UI
	/// camera, and plays it. At guide step 1 the click also advances the guide.
	/// </summary>
	void Update () { //监听状态
		
		if(Input.GetKeyDown(KeyCode.Mouse0)){ //如果点击鼠标左键
			Vector3 clickPos = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition); //记录点击位置
			Click.position = clickPos; //设置点击位置
			Click.GetComponent<ParticleSystem>().Play(); //播放点击特效
			if(GuideStep == 1){ //如果游戏处于第一步引导
				ShowGuide(); //显示指导
			}
		}
		
		if(Input.GetKeyDown(KeyCode.Tab)){
			// Hides or shows the whole parent of the Main panel.
			Main.parent.gameObject.SetActive(!Main.parent.gameObject.activeSelf);
		}
		
		if(Input.GetKeyDown(KeyCode.Space)){
			// Space freezes time or restores GameData.Speed. The physics step scales with it:
			// Speed 1.5 gives fixedDeltaTime 0.03.
			if(Time.timeScale != 0){
				Time.timeScale = 0;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
			}else{
				Time.timeScale = GameData.Speed;
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
			}
		}
		
	}
	
	/// <summary>
	/// Backgrounding the app during play opens the about panel as a pause screen, subject to
	/// canPause.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){ //监听暂停状态
		if(pauseStatus && GameData.nowState == GameData.StateType.Play){ //暂停&&游戏中
			ShowAbout(); //显示暂停界面
		}
	}
	
	/// <summary>
	/// The old panel is hidden by reading nowState before it is overwritten, then the new one is
	/// shown. On the first switch to Main, GameData.Day is still false, so the daily panel appears
	/// instead and CloseDay shows Main later.
	/// </summary>
	public void StateChange(GameData.StateType state){ //状态选择
		GameControl._Instance.AdmobShowBanner(false); //关闭广告
		if(GameData.nowState == GameData.StateType.Main){ //如果之前处于主页
			StartCoroutine(ShowMain(false)); //关闭主页
		}else if(GameData.nowState == GameData.StateType.Play){ //如果之前处于游戏
			ShowPlay(false); //关闭游戏
		}else if(GameData.nowState == GameData.StateType.Over){ //如果之前处于结尾
			ShowOver(false); //关闭结尾
		}
		GameData.nowState = state; //改变状态
		if(state == GameData.StateType.Main){ //如果等于主页
			if(!GameData.Day){ //如果日期没有展示
				StartCoroutine(ShowDay()); //显示日期
			}
			else{
				StartCoroutine(ShowMain(true)); //显示主页
			}
		}else if(state == GameData.StateType.Play){ //如果等于游戏
			ShowPlay(true); //显示游戏
		}else if(state == GameData.StateType.Over){ //如果等于结尾
			ShowOver(true); //显示结尾
		}
	}
	
	/// <summary>
	/// Timeline: the fades, blur and Day flag happen at once. After 1.5 s the panel opens and
	/// earlier days turn white. After 1 s more today's marker animates. After 1 s more the title
	/// uses key 1018 + Days (1019–1023 for Days 1–5). After a final 1 s the Main button scales in.
	/// </summary>
	IEnumerator ShowDay(){
		// A scene source at volume 0 is left alone, so muted music is not faded back up.
		if(Scene.GetComponent<AudioSource>().volume != 0){ //如果音量不为0
			StartCoroutine(ChangeAudio(Scene.GetComponent<AudioSource>(), 0.2F, 2)); //渐变场景音乐
		}
		StartCoroutine(ChangeAudio(JumpAudio, 0.02F, 1)); //调整动作音频
		Camera.main.gameObject.SendMessage("OpenBlur", Bloom == 0); //是否打开模糊
		GameData.Day = true;
		yield return new WaitForSeconds(1.5F);
		Day.gameObject.SetActive(true); //激活天数界面
		// For Days 3, D1 and D2 turn white and D3 gets the colour tween later.
		for(int i = 1; i < GameData.Days; i++){
			Day.Find("D" + i).GetComponent<UISprite>().color = Color.white;
		}
		yield return new WaitForSeconds(1F);
		Day.Find("D" + GameData.Days).GetComponent<TweenColor>().enabled = true; //设置天数样式
		yield return new WaitForSeconds(1F);
		Day.Find("Label").GetComponent<UILabel>().text = LanguageManager.GetLanguage(1018 + GameData.Days); //标题样式
		Day.Find("Label").GetComponent<TweenColor>().enabled = true;
		yield return new WaitForSeconds(1F);
		Day.Find("Main").GetComponent<TweenScale>().enabled = true; //显示标签
	}
	
	/// <summary>
	/// Button handler ending the daily panel.
	/// </summary>
	public void CloseDay(){
		Day.gameObject.SetActive(false); //关闭每日挑战
		StartCoroutine(ShowMain(true)); //显示主页
	}
	
	/// <summary>
	/// The show path never yields, so it completes in the calling frame. The hide path replays the
	/// scale tween, waits 0.5 s and deactivates. Scale is reset to one because the hide path and
	/// ShowShop drive it through TweenScale.
	/// </summary>
	IEnumerator ShowMain(bool show){
		if(show){ //如果显示主界面
			Main.localScale = Vector3.one; //等级归1
			Main.gameObject.SetActive(true); //激活主页UI
			Main.GetComponent<TweenAlpha>().ResetToBeginning(); //渐变归位
			Main.GetComponent<TweenAlpha>().PlayForward(); //渐变显示
			Camera.main.gameObject.SendMessage("OpenBlur", Bloom == 0); //是否打开模糊
			if(Scene.GetComponent<AudioSource>().volume != 0){ //如果音量不为0
				StartCoroutine(ChangeAudio(Scene.GetComponent<AudioSource>(), 0.2F, 2)); //渐变场景音乐
			}
			StartCoroutine(ChangeAudio(JumpAudio, 0.02F, 1)); //调整动作音频
			UpdateBestNum(); //更新最佳数字
			ShopManager._Instance.RefreshCan(); //判断按钮是否激活
		}else{
			Main.GetComponent<TweenScale>().ResetToBeginning(); //等级归零
			Main.GetComponent<TweenScale>().PlayForward(); //显示位消失
			yield return new WaitForSeconds(0.5F); //等待0.5秒
			Main.gameObject.SetActive(false); //消失主界面
		}
	}
	
	/// <summary>
	/// Play raises music to 0.4 and the jump sound to 0.1, above the 0.2 and 0.02 used on menu
	/// screens. It resets the digit slots and rewards.
	/// </summary>
	void ShowPlay(bool show){
		Play.gameObject.SetActive(show); //控制游戏界面
		if(show){ //如果显示游戏
			Play.GetComponent<TweenAlpha>().ResetToBeginning(); //渐变归位
			Play.GetComponent<TweenAlpha>().PlayForward(); //渐变显示
			Camera.main.gameObject.SendMessage("OpenBlur", false); //关闭模糊
			if(Scene.GetComponent<AudioSource>().volume != 0){ //如果音量不为0
				StartCoroutine(ChangeAudio(Scene.GetComponent<AudioSource>(), 0.4F, 2)); //渐变场景音乐
			}
			StartCoroutine(ChangeAudio(JumpAudio, 0.1F, 1)); //调整动作音频
			InitNowNum(); //初始化数字
			RewardManager._Instance.InitReward(); //初始化奖励
		}
	}
	
	public void ShowOver(bool show){
		Over.gameObject.SetActive(show); //控制结尾界面
		// Runs for both show and hide, stopping every coroutine on this component: fades,
		// StopPause, a pending ShowMain hide and AddCount counters.
		StopAllCoroutines();
		if(show){ //如果显示结尾
			PlayerControl._Instance.Pause(false); //退出暂停
			Over.GetComponent<TweenScale>().ResetToBeginning(); //等级归零
			Over.GetComponent<TweenScale>().PlayForward(); //等级变大
			Camera.main.gameObject.SendMessage("OpenBlur", Bloom == 0); //是否打开模糊
			if(Scene.GetComponent<AudioSource>().volume != 0){ //如果音量不为0
				StartCoroutine(ChangeAudio(Scene.GetComponent<AudioSource>(), 0.2F, 2)); //渐变场景音乐
			}
			StartCoroutine(ChangeAudio(JumpAudio, 0.02F, 1)); //调整动作音频
			// Only the death type of this game is counted and saved.
			if(GameData.Dead == GameData.DeadType.Bat){ //如果死亡类型为Bat
				GameData.Dead_Bat++; //Bat+1
				SaveManager.Save("Dead_Bat", GameData.Dead_Bat); //保存
			}else if(GameData.Dead == GameData.DeadType.Normal){ //如果死亡类型为Normal
				GameData.Dead_Normal++; //Normal+1
				SaveManager.Save("Dead_Normal", GameData.Dead_Normal); //保存
			}else if(GameData.Dead == GameData.DeadType.Touch){ //如果死亡类型为触碰
				GameData.Dead_Touch++; //触碰+1
				SaveManager.Save("Dead_Touch", GameData.Dead_Touch); //保存	
			}else if(GameData.Dead == GameData.DeadType.Wrong){ //如果死亡类型为错吃
				GameData.Dead_Wrong++; //错吃+1
				SaveManager.Save("Dead_Wrong", GameData.Dead_Wrong); //保存	
			}
			// Play count is derived as the sum of the four death counters rather than kept
			// separately.
			GameData.PlayCount = GameData.Dead_Bat + GameData.Dead_Normal + GameData.Dead_Touch + GameData.Dead_Wrong;
			// Hands the play count and this run's number to GameControl's SaveRank.
			GameControl._Instance.SaveRank(GameData.PlayCount, GameData.NextNum);
			UpdateOverNum(); //更新结尾数字
			OverSave(); //结尾保存
			ShopManager._Instance.RefreshCan(); //判断按钮是否激活
			// UpdateOverNum ran before this increment, so its Lucky % 4 ad check sees the previous
			// value. LuckyAdd fires only when the count reaches exactly 10 or 20.
			GameData.Lucky++; //幸运值+1
			if(GameData.Lucky == 10 || GameData.Lucky == 20){ //如果到达10或者20
				RewardManager._Instance.LuckyAdd(); //增加幸运角标
			}
		}
	}
	
	/// <summary>
	/// Moves the camera back to x = 0, clears rewards, cancels JudgeControl's pending invokes and
	/// saves the run's eaten-food, score and gold counters. Used both at game over and when leaving
	/// play through BackMain.
	/// </summary>
	public void OverSave(){
		CameraPlay(false); //移动背景
		RewardManager._Instance.ClearReward(); //清除奖励
		JudgeControl._Instance.CancelInvoke(); //关闭对错食物生成
		SaveManager.Save("Eat_Candy", GameData.Eat_Candy); //保存糖果
		SaveManager.Save("Eat_Hot", GameData.Eat_Hot); //保存热巧
		SaveManager.Save("Eat_Ice", GameData.Eat_Ice); //保存冰淇淋
		SaveManager.Save("Eat_Lolly", GameData.Eat_Lolly); //保存棒棒糖
		SaveManager.Save("Eat_Wrong", GameData.Eat_Wrong); //保存错吃食物
		SaveManager.Save("Eat_Score", GameData.Eat_Score); //保存评价值
		SaveManager.Save("Eat_Gold", GameData.Eat_Gold); //保存金币值
	}
	
	/// <summary>
	/// From Main it only closes the about panel. From Play it saves counters and closes the panel,
	/// which schedules the unpause, then switches to Main. From any other state it switches to
	/// Main.
	/// </summary>
	public void BackMain(){
		if(GameData.nowState == GameData.StateType.Main){
			CloseAbout(); //退出介绍界面
		}else if(GameData.nowState == GameData.StateType.Play){
			OverSave(); //结尾保存
			CloseAbout(); //退出介绍界面
			_Instance.StateChange(GameData.StateType.Main); //回到主界面
		}else{
			_Instance.StateChange(GameData.StateType.Main); //回到主界面
		}
	}
	
	/// <summary>
	/// NowGold and MaxGold both move by num, and both are saved. With show set, a message built
	/// from keys 1012 and 1013 around the amount pops up and shop buttons refresh.
	/// </summary>
	public void ChangeGold(int num, bool show = false){
		GameData.NowGold += num; //现在金币数量+num
		GameData.MaxGold += num; //最大金币数量+num
		SaveManager.Save("MaxGold", GameData.MaxGold); //保存最大金币数量
		SaveManager.Save("NowGold", GameData.NowGold); //保存现在金币数量
		if(show){
			string mes = LanguageManager.GetLanguage(1012) + " " + num + " " + LanguageManager.GetLanguage(1013);
			AndroidMessage.Create("Wow!!!", mes); //显示获得金币的消息
			ShopManager._Instance.RefreshCan(); //更新按钮
		}
	}
	
	/// <summary>
	/// t is the fade length in seconds; time runs from 0 to 1. Lerp clamps at 1, so the last frame
	/// writes exactly v. The start volume is read once, at the start.
	/// </summary>
	IEnumerator ChangeAudio(AudioSource a, float v, float t){ //音频变化
		float time = 0;
		float _sv = a.volume;
		while(time < 1){
			time += Time.deltaTime / t;
			a.volume = Mathf.Lerp(_sv, v, time);
			yield return null;
		}
	}
	
	/// <summary>
	/// Old digits are destroyed and one sprite is cloned per digit. Clone i sits at (L−1−i) widths
	/// and shows digit L−1−i. For 307: '7' at 2 widths, '0' at 1 width, '3' at 0.
	/// </summary>
	void UpdateBestNum(){ //更新左上角最高数量
		Transform n = Main.Find("Best"); //记录最佳数字
		foreach(Transform num in n){ //遍历子物体
			Destroy(num.gameObject); //删除子物体
		}
		string _best = GameData.MaxNum.ToString(); //记录数字
		for(int i = 0; i < _best.Length; i++){ //遍历数字
			Transform _s = Instantiate(Num.transform) as Transform; //克隆数字
			_s.parent = n; //设置父级
			_s.localPosition = new Vector3((_best.Length - 1 - i) * (Num.localSize.x + numOffset), 0, 0); //设置位置
			_s.localScale = Vector3.one; //设置等级
			_s.GetComponent<UISprite>().spriteName = _best[_best.Length - 1 - i].ToString(); //设置精灵
		}
	}
	
	public void UpdateOverNum(){
		Over.Find("Exit").localScale = Vector3.zero;
		Over.Find("GameOver/New").gameObject.SetActive(false); //隐藏是否打破纪录
		Over.Find("OverNum/New").gameObject.SetActive(false); //隐藏是否打破纪录
		Over.Find("Share/Label").gameObject.SetActive(false); //隐藏是否打破纪录
		Over.Find("AD").gameObject.SetActive(false); //隐藏按钮
		// Integer division: 1050 food gives 5 gold and 199 gives 0.
		GameData.NextGold += GameData.NextNum / 200; //每200食物获得一金币
		float _additionalGold = 0; //额外增加的金币
		if(ShopManager._Instance.EquipRole.iconName == "JS_C_2"){ //如果符号为银币简
			_additionalGold += 0.25F; //增加25%的金币
		}
		// Example: the JS_C_2 role, scene level 3 and Days 2 give 0.25 + 0.03 + 0.20 = 0.48.
		_additionalGold += ShopManager._Instance.EquipScene.level * 0.01f; //每级1%
		_additionalGold += GameData.Days * 0.10f; //每一天10%
		Over.Find("OverNum/Add").gameObject.SetActive(_additionalGold > 0); //是否激活额外金币
		// The +0.001 keeps float error from truncating 0.48×100 to 47, so the label reads "Up48%".
		Over.Find("OverNum/Add").GetComponent<UILabel>().text = "Up" + (int)((_additionalGold + 0.001) * 100) + "%"; //额外金币值
		// Continuing the example: (int)(1.48 × 5) = 7 gold.
		GameData.NextGold = (int)((1f + _additionalGold) * GameData.NextGold); //改变额外金币状态
		string _score = GameData.NextNum.ToString(); //转换成字符串当前成绩
		// Captured after the bonus and before the reset, so the gold counter shows the credited
		// amount.
		string _gold = GameData.NextGold.ToString(); //转换成字符串当前金币
		ChangeGold(GameData.NextGold, false); //改变所获得金币值
		GameData.NextGold = 0; //重置获得金币
		Over.Find("Share/Label").GetComponent<UILabel>().text = LanguageManager.GetLanguage(1010); //设置分享文字
		Over.Find("AD").GetComponent<UILabel>().text = LanguageManager.GetLanguage(1011); //设置广告文字
		// The about button shows only for runs under 500.
		Over.Find("About").gameObject.SetActive(GameData.NextNum < 500); //显示介绍按钮
		Over.Find("Look").gameObject.SetActive(false); //隐藏查看广告按钮
		// Ties are not records; the number must be strictly greater.
		if(GameData.NextNum > GameData.MaxNum){ //如果比分超过已有数字
			GameData.MaxNum = GameData.NextNum; //改变已有数字
			Over.Find("OverNum/New").gameObject.SetActive(true); //显示恭喜打破纪录
			Over.Find("GameOver/New").gameObject.SetActive(true); //显示恭喜打破纪录
			Over.Find("Share/Label").gameObject.SetActive(true); //显示分享
			SaveManager.Save("MaxNum", GameData.MaxNum); //保存最高数字
			GameData.CanShare = true;
		}else if(GameData.NextNum < 300){
			Over.Find("Look").gameObject.SetActive(true);
			Over.Find("Look/Label").GetComponent<UILabel>().text = LanguageManager.GetLanguage(1016);
		}
		// Lucky % 4 picks the ad: 2 shows the banner; 0 shows the video button only if GameControl
		// reports the interstitial ready.
		if(GameData.Lucky % 4 == 2){ //如果是横幅广告界面
			GameControl._Instance.AdmobShowBanner(true); //显示横幅广告
		}else if(GameData.Lucky % 4 == 0 && GameControl._Instance.isInterstisial){ //如果是插屏广告界面(并且已经准备好)
			Video.gameObject.SetActive(true); //显示插屏广告按钮
			Over.Find("Video/Label").GetComponent<UILabel>().text = LanguageManager.GetLanguage(1014);
		}
		if(GameData.NextCombo > GameData.MaxCombo){ //如果比分超过已有数字
			GameData.MaxCombo = GameData.NextCombo; //改变已有数字
			SaveManager.Save("MaxCombo", GameData.MaxCombo); //保存最高数字
		}
		Transform s = Over.Find("OverNum/Score");
		foreach(Transform child in s){ //遍历当前成绩
			Destroy(child.gameObject); //摧毁当前成绩背景
		}
		List<UISprite> _scoreList = new List<UISprite>(); //成绩列表
		for(int i = 0; i < _score.Length; i++){ //遍历成绩
			Transform _s = Instantiate(Num.transform) as Transform; //克隆贴图
			_s.parent = s; //转变父级
			_s.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center; //改变轴心
			// Digits extend leftward from x = −120, so the last digit sits at −120. Every sprite
			// starts at "0" for AddCount to fill.
			_s.localPosition = new Vector3(-120 + -(_score.Length - 1 - i) * (Num.localSize.x + numOffset), -5, 0); //调整位置
			_s.localScale = Vector3.one; //改变等级
			_s.GetComponent<UISprite>().spriteName = "0"; //改变贴图为0
			_scoreList.Add(_s.GetComponent<UISprite>()); //添加精灵
		}
		// Count time is NextNum/50000 clamped to 0.5–2 s: 25000 counts in 0.5 s and 150000 in 2 s.
		// Audio is on only for the score.
		StartCoroutine(AddCount(_scoreList, 0, GameData.NextNum, Mathf.Clamp((float)GameData.NextNum/50000, 0.5F, 2), true)); //更改精灵
		Transform g = Over.Find("OverNum/Gold");
		foreach(Transform child in g){
			Destroy(child.gameObject);
		}
		List<UISprite> _goldList = new List<UISprite>();
		for(int i = 0; i < _gold.Length; i++){
			Transform _g = Instantiate(Num.transform) as Transform;
			_g.parent = g;
			_g.GetComponent<UISprite>().pivot = UIWidget.Pivot.Center;
			_g.localPosition = new Vector3(-120 + -(_gold.Length - 1 - i) * (Num.localSize.x + numOffset), -5, 0);
			_g.localScale = Vector3.one;
			_g.GetComponent<UISprite>().spriteName = "0";
			_goldList.Add(_g.GetComponent<UISprite>());
		}
		// Gold counts over gold/100 clamped to 0.2–2 s, so 7 gold takes 0.2 s.
		StartCoroutine(AddCount(_goldList, 0, int.Parse(_gold), Mathf.Clamp((float)int.Parse(_gold)/100, 0.2F, 2), false));
	}
	
	/// <summary>
	/// Waits 0.7 s, then each frame lerps toward end and writes the integer's digits right-aligned.
	/// With four sprites for 1234, the value 56 shows 0,0,5,6. With audio, the tick plays on frames
	/// divisible by 5 and the Exit button scales in at the end.
	/// </summary>
	IEnumerator AddCount(List<UISprite> nums, int begin, int end, float time, bool audio = false){
		yield return new WaitForSeconds(0.7F);
		float t = 0;
		float now = begin;
		while(t < 1){
			t += Time.deltaTime / time;
			now = Mathf.Lerp(begin, end, t);
			string temp = (int)now + string.Empty;
			for(int i = 0; i < temp.Length; i++){
				if(temp.Length == nums.Count){
					nums[i].spriteName = temp[i].ToString();
				}else{
					nums[nums.Count - temp.Length + i].spriteName = temp[i].ToString();
				}
			}
			if(audio){
				if(Time.frameCount % 5 == 0){
					CountAudio.Play();
				}
				
			}
			yield return null;
		}
		if(audio){
			Over.Find("Exit").GetComponent<TweenScale>().ResetToBeginning();
			Over.Find("Exit").GetComponent<TweenScale>().PlayForward();
		}
	}
	
	/// <summary>
	/// Builds nine slots named "0"–"8". Slot i is the i-th digit from the right, placed i widths
	/// left with a bottom-right pivot. Only slot 0 starts active, showing "0".
	/// </summary>
	public void InitNowNum(){
		record = true;
		Transform n = Play.Find("Now"); //当前数字
		foreach(Transform num in n){ //遍历子物体
			Destroy(num.gameObject); //删除子物体
		}
		for(int i = 0; i < 9; i++){ //遍历数字
			Transform _s = Instantiate(Num.transform) as Transform; //克隆数字
			_s.GetComponent<UISprite>().spriteName = "0"; //修改样式
			_s.GetComponent<UISprite>().pivot = UIWidget.Pivot.BottomRight; //设置轴心
			_s.parent = n; //设置父级
			_s.name = i.ToString();
			_s.localPosition = new Vector3(-i * (Num.localSize.x + numOffset), 0, 0); //设置位置
			_s.localScale = Vector3.one; //设置等级
			_s.gameObject.SetActive(i == 0); //激活第一个
		}
	}
	
	public void UpdateNowNum(){ //更新当前数字
		// Grows by Addition × AniSpeed per call. The record face needs the value above both 100
		// and MaxNum.
		GameData.NowNum += GameData.Addition * GameData.AniSpeed;
		if(record && GameData.NowNum > 100 && GameData.NowNum > GameData.MaxNum){
			FaceManager._Instance.AddFace(FaceManager.FaceType.Record);
			record = false;
		}
		Transform n = Play.Find("Now"); //当前数字
		string _now = ((int)GameData.NowNum).ToString(); //记录数字
		// For 4072.6 the string is "4072": slot 0 shows '2', slot 1 '7', slot 2 '0', slot 3 '4',
		// and slots 4–8 are hidden. Only nine slots exist, so a ten-digit value makes Find return
		// null.
		for(int i = _now.Length - 1; i >= 0; i--){ //遍历数字
			Transform _s = n.Find((_now.Length - 1 - i) + string.Empty); //查找数字
			_s.gameObject.SetActive(true); //激活数字
			_s.GetComponent<UISprite>().spriteName = _now[i].ToString(); //设置精灵
		}
		for(int i = _now.Length; i < 9; i++){
			n.Find(i + string.Empty).gameObject.SetActive(false); //为超过的数字消失
		}
	}
	
	/// <summary>
	/// A cloned countdown sprite slides in from x = 1000 in 0.3 s, leaves toward −1000 after a 0.6
	/// s delay, and is destroyed after 1 s. NowCombo 1–3 maps to "one", "two" and "go"; other
	/// values leave the name empty.
	/// </summary>
	public void ShowCount(){
		Transform site = Play.Find("Site");
		Transform _s = Instantiate(Count.transform) as Transform;
		_s.parent = site;
		_s.localPosition = Vector3.right * 1000;
		iTween.MoveTo(_s.gameObject, iTween.Hash("position", Vector3.zero, "islocal", true, "time", 0.3F, "easetype", iTween.EaseType.easeOutExpo));
		iTween.MoveTo(_s.gameObject, iTween.Hash("position", Vector3.left * 1000, "islocal", true, "delay", 0.6, "time", 0.3F, "easetype", iTween.EaseType.easeInExpo));
		string n = string.Empty;
		if(GameData.NowCombo == 1){
			n = "one";
		}else if(GameData.NowCombo == 2){
			n = "two";
		}else if(GameData.NowCombo == 3){
			n = "go";
		}
		_s.GetComponent<UISprite>().spriteName = n;
		_s.GetComponent<UISprite>().MakePixelPerfect();
		_s.localScale = Vector3.one;
		Destroy(_s.gameObject, 1F);
	}
	
	/// <summary>
	/// Scales the Jump hint in or out.
	/// </summary>
	public void ShowTip(bool b){
		Transform jump = Play.Find("Jump");
		if(b){
			jump.GetComponent<TweenScale>().PlayForward();
		}else{
			jump.GetComponent<TweenScale>().PlayReverse();
		}
	}
	
	/// <summary>
	/// Any running iTween on the camera is destroyed first so the new move does not compete with
	/// it. Show pans to x = −3 over CameraSpeed seconds; hide returns to x = 0 in 2 s. Both keep y
	/// and set z to 0.
	/// </summary>
	public void CameraPlay(bool show){
		iTween move = Camera.main.transform.GetComponent<iTween>();
		if(move != null){
			Destroy(move);
		}
		if(show){
			iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", new Vector3(-3, Camera.main.transform.position.y, 0), "time", CameraSpeed, "easetype", iTween.EaseType.easeInSine));
		}else{
			iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", new Vector3(0, Camera.main.transform.position.y, 0), "time", 2F, "easetype", iTween.EaseType.easeInSine));
		}
	}
	
	public void GetLanguage(){
		// Only activates the marker for the current language; it hides none of the others.
		Main.Find("Set/" + LanguageManager.NowLanguage + "/Sprite").gameObject.SetActive(true);
	}
	
	public void SetLanguage(){
		// The clicked button's name must be "0", "1" or "2". Exactly that marker stays lit, and
		// the name is parsed as the language index.
		Main.Find("Set/0/Sprite").gameObject.SetActive(UICamera.lastHit.collider.transform.name == "0");
		Main.Find("Set/1/Sprite").gameObject.SetActive(UICamera.lastHit.collider.transform.name == "1");
		Main.Find("Set/2/Sprite").gameObject.SetActive(UICamera.lastHit.collider.transform.name == "2");
		LanguageManager.SetLanguage(int.Parse(UICamera.lastHit.collider.transform.name));
	}
	
	/// <summary>
	/// A one-off 1000-coin grant at the end of the guide. It works like ChangeGold(1000, true) but
	/// titles the message with key 1017.
	/// </summary>
	public void CheckNew(){
		GameData.NowGold += 1000; //现在金币数量+1000
		GameData.MaxGold += 1000; //最大金币数量+1000
		SaveManager.Save("MaxGold", GameData.MaxGold); //保存最大金币数量
		SaveManager.Save("NowGold", GameData.NowGold); //保存现在金币数量
		string mes = LanguageManager.GetLanguage(1012) + " " + 1000 + " " + LanguageManager.GetLanguage(1013);
		AndroidMessage.Create(LanguageManager.GetLanguage(1017), mes); //显示获得金币的消息
		ShopManager._Instance.RefreshCan(); //更新按钮
	}
}
