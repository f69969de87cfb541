// The host's part that the Unity scene file does: every object, component and inspector value the scripts look up, built in code.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds the whole scene in one Build call. The private helpers create each object through Obj and
/// return it, so their calls can nest inside one another.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Build sets both fields and they are null until it runs: Game holds every manager script and
	/// UIPanel holds every screen.
	/// </summary>
	public static GameObject Game, UIPanel;
	/// <summary>
	/// Hidden parent for templates. Build creates it before any builder calls Prefab, because
	/// Prefab hangs each template under it.
	/// </summary>
	static Transform prefabs;

	/// <summary>
	/// Places the new object at local (x, y, 0). z is always 0, and Label, Sprite, Button, Prefab
	/// and Item all build on this.
	/// </summary>
	static Transform Obj(string name, Transform parent, float x = 0, float y = 0)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		t.localPosition = new Vector3(x, y, 0);
		return t;
	}

	static T Add<T>(Transform t) where T : Component, new() { return t.gameObject.AddComponent<T>(); }
	/// <summary>
	/// Deactivates the object and returns the same transform, so it can wrap a builder call inline.
	/// Anything created under it stays inactive in the hierarchy.
	/// </summary>
	static Transform Hidden(Transform t) { t.gameObject.SetActive(false); return t; }
	static UILabel Label(string name, Transform parent, float x = 0, float y = 0) { return Add<UILabel>(Obj(name, parent, x, y)); }
	static UISprite Sprite(string name, Transform parent, string sprite, float x = 0, float y = 0)
	{
		UISprite s = Add<UISprite>(Obj(name, parent, x, y));
		s.spriteName = sprite;
		return s;
	}

	// A button: a UI collider whose click calls the method on the script, as NGUI's UIButton does.
	static Transform Button(string name, Transform parent, MonoBehaviour target, string method, float x, float y)
	{
		Transform t = Obj(name, parent, x, y);
		// Layer 5 is Unity's built-in UI layer. Item gives tappable rewards the same layer.
		t.gameObject.layer = 5;
		Add<Collider>(t);
		// Only the method name is stored, and EventDelegate.Execute looks it up by reflection at
		// click time. A name that matches no public parameterless method on target therefore shows
		// up only when the button is clicked.
		Add<UIButton>(t).onClick.Add(new EventDelegate(target, method));
		return t;
	}

	// A tween, disabled until the scripts play it, as NGUI tweens are set in the scene.
	static T Tween<T>(Transform t) where T : UITweener, new()
	{
		T tween = Add<T>(t);
		// Disabled before any frame runs, so the tween neither moves nor samples until a script
		// calls PlayForward or PlayReverse, which enable it again.
		tween.enabled = false;
		return tween;
	}

	static TweenScale ScaleTween(Transform t, float from, float to)
	{
		TweenScale s = Tween<TweenScale>(t);
		// Uniform scale: for example, ScaleTween(t, 1, 0) runs from (1,1,1) to (0,0,0).
		s.from = Vector3.one * from;
		s.to = Vector3.one * to;
		return s;
	}

	static TweenAlpha AlphaTween(Transform t) { TweenAlpha a = Tween<TweenAlpha>(t); a.from = 0; a.to = 1; return a; }

	/// <summary>
	/// Templates sit under the hidden Prefabs object, so they stay inactive until a script copies
	/// them.
	/// </summary>
	static Transform Prefab(string name) { return Obj(name, prefabs); }

	public static void Build()
	{
		GameObject root = new GameObject("Scene");
		// The root stays inactive while everything is added, and SetActive(true) at the end
		// activates the whole tree at once. Under Unity's rules, no script is awoken before the
		// scene is complete.
		root.SetActive(false);
		Transform r = root.transform;
		// Created first, because BuildMain, BuildShopLists and BuildRewards all call Prefab, which
		// needs this parent.
		prefabs = Hidden(Obj("Prefabs", r));
		Game = Obj("Game", r).gameObject;
		Transform g = Game.transform;
		GameControl control = Add<GameControl>(g);
		UIManager ui = Add<UIManager>(g);
		GuildeControl guide = Add<GuildeControl>(g);
		// Disabled before activation. Under Unity's rules the guide gets Awake, but not OnEnable
		// or Update, until something enables it.
		guide.enabled = false;
		LanguageManager language = Add<LanguageManager>(g);
		Add<AudioManager>(g);
		Add<SprinterManager>(g);
		RewardManager reward = Add<RewardManager>(g);
		ShopManager shop = Add<ShopManager>(g);
		FaceManager face = Add<FaceManager>(g);
		InfinityMode mode = Add<InfinityMode>(g);

		Transform cam = Obj("Main Camera", r, 0, 1);
		// The MainCamera tag is what Unity's Camera.main looks for.
		cam.gameObject.tag = "MainCamera";
		Add<Camera>(cam);
		CameraEffect effect = Add<CameraEffect>(cam);
		effect.Bloom = Add<Bloom>(Obj("Bloom", cam));
		effect.Blur = Add<Blur>(Obj("Blur", cam));

		// Runs before the root activates, so the three language lists are filled when the scripts
		// awake.
		LoadLanguages(language);

		// The world: player, frame with the jump clip, path, scene and background.
		Transform player = Obj("Player", r);
		PlayerControl pc = Add<PlayerControl>(player);
		Transform frame = Obj("Frame", player);
		pc.Frame = frame;
		pc.Ani = Add<Animator>(frame);
		pc.Ani.events.Add(new KeyValuePair<float, string>(0.5f, "InClick"));
		pc.Ani.events.Add(new KeyValuePair<float, string>(0.55f, "ShowSmoke"));
		pc.Ani.events.Add(new KeyValuePair<float, string>(0.9f, "OutClick"));
		JudgeControl judge = Add<JudgeControl>(frame);
		judge.Effect = Obj("Effect", frame);
		Add<ParticleSystem>(Obj("Smoke", judge.Effect));
		// One AudioSource, shared by JudgeControl.Jump and UIManager.JumpAudio.
		judge.Jump = ui.JumpAudio = Add<AudioSource>(Obj("JumpAudio", frame));
		ui.CountAudio = Add<AudioSource>(Obj("CountAudio", g));
		reward.Ring = new[] { Add<ParticleSystem>(Obj("Ring0", frame)), Add<ParticleSystem>(Obj("Ring1", frame)) };
		pc.Path = Obj("Path", r);
		shop.Path = new MeshRenderer[4];
		// Four segments, 6 apart along x (0, 6, 12, 18). Index i is both the child's name and its
		// slot in shop.Path, and each segment has its own Effect child.
		for (int i = 0; i < 4; i++)
		{
			Transform p = Obj(i.ToString(), pc.Path, i * 6);
			shop.Path[i] = Add<MeshRenderer>(p);
			Obj("Effect", p);
		}
		shop.PathEffect = Obj("PathEffect", r);
		Obj("Effect", shop.PathEffect);
		// shop.Scene and ui.Scene are the same transform.
		shop.Scene = ui.Scene = Obj("Scene", r);
		Add<AudioSource>(shop.Scene);
		reward.Speed = Obj("SpeedLine", r);
		Add<MeshRenderer>(reward.Speed);

		// The UI: camera, then the panel that holds every screen.
		Transform uiCam = Obj("UI Root", r);
		Add<Camera>(uiCam);
		Add<UICamera>(uiCam);
		Transform panel = Obj("Panel", uiCam);
		UIPanel = panel.gameObject;
		ui.Click = Obj("Click", panel);
		Add<ParticleSystem>(ui.Click);
		ui.Num = Sprite("num", prefabs, "0");
		ui.Count = Sprite("count", prefabs, "one");
		ui.numOffset = 2;
		string[] effects = { "CandyEffect", "LollyEffect", "IceEffect", "HotEffect", "WrongEffect", "GoldEffect", "ScoreEffect", "BatEffect", "SpeedEffect" };
		// One hidden template per name, in the order of effects, each with an AudioSource. Index i
		// of UIEffect is effects[i]; for example, index 4 is WrongEffect.
		ui.UIEffect = Array.ConvertAll(effects, e => { Transform t = Prefab(e); Add<AudioSource>(t); return t; });

		// BuildMain must come before BuildOver: it creates the two-slot ShopCan array whose second
		// slot BuildOver fills. In the other order, BuildOver's write to ShopCan[1] hits a null
		// array.
		BuildMain(panel, ui, control, shop, mode);
		BuildPlay(panel, ui, reward, judge, face);
		BuildOver(panel, ui, control, shop);
		BuildRank(panel, ui, control);
		BuildShop(panel, ui, shop);
		BuildGuide(panel, ui, guide);
		BuildDay(panel, ui);
		BuildAbout(panel, ui);
		BuildShopLists(shop);
		BuildRewards(reward);
		control.AndroidBill = new[] { "pita_gold_2000", "pita_gold_10000", "pita_gold_50000" };
		// The single activation point for everything built above.
		root.SetActive(true);
	}

	static void BuildMain(Transform panel, UIManager ui, GameControl control, ShopManager shop, InfinityMode mode)
	{
		Transform main = ui.Main = Hidden(Obj("Main", panel));
		ScaleTween(main, 1, 0);
		AlphaTween(main);
		Obj("Best", main, -300, 500);
		Transform set = Obj("Set", main);
		// Three language buttons named 0, 1 and 2, at x = -100, 0 and 100. Each has a hidden child
		// sprite showing check.
		for (int i = 0; i < 3; i++) Hidden(Sprite("Sprite", Button(i.ToString(), set, ui, "SetLanguage", -100 + i * 100, -500), "check").transform);
		Button("Play", main, mode, "GameStart", 0, 0);
		Transform shopButton = Button("Shop", main, ui, "ShowShop", -200, -300);
		Button("Rank", main, control, "OpenRank", 0, -300);
		Button("About", main, ui, "ShowAbout", 200, -300);
		Button("Rate", main, control, "Rate", 300, -300);
		// The toggle sits on the same object as the button whose click calls SetAudio. The next
		// line does the same for SetBloom.
		ui.MusicToggle = Add<UIToggle>(Button("Music", main, ui, "SetAudio", -200, -400));
		ui.BloomToggle = Add<UIToggle>(Button("Bloom", main, ui, "SetBloom", 0, -400));
		// Slot 0 is the Main screen's shop badge. Slot 1 stays null until BuildOver fills it.
		shop.ShopCan = new[] { Hidden(Obj("can", shopButton)), null };
	}

	static void BuildPlay(Transform panel, UIManager ui, RewardManager reward, JudgeControl judge, FaceManager face)
	{
		Transform play = ui.Play = Hidden(Obj("Play", panel));
		AlphaTween(play);
		Obj("Now", play, 300, 550);
		Obj("Site", play);
		Transform jump = Obj("Jump", play, 0, 200);
		// Starts at zero scale, so the jump sprite is invisible until its 0→1 scale tween plays.
		jump.localScale = Vector3.zero;
		Add<UISprite>(jump).spriteName = "jump";
		ScaleTween(jump, 0, 1);
		Transform hud = reward.Reward = Obj("Reward", play, -300, 550);
		reward.RewardAni = judge.Reward = Add<Animator>(hud);
		foreach (string kind in new[] { "Candy", "Lolly" })
		{
			// Candy sits at y 0 and Lolly at y -60. Each gets three digit sprites at x = 0, -30
			// and -60, named 0 to 2.
			Transform k = Obj(kind, hud, 0, kind == "Candy" ? 0 : -60);
			for (int i = 0; i < 3; i++) Sprite(i.ToString(), k, "0", -i * 30);
		}
		// Relies on the loop above having already created the Candy child that Find looks up by
		// name.
		judge.Bite = Hidden(Obj("Bite", hud.Find("Candy")));
		reward.RewardRoot = Obj("Rewards", play, 600);
		Transform faces = Obj("Faces", play, 0, -600);
		Func<string, TweenPosition> faceTween = n =>
		{
			TweenPosition t = Tween<TweenPosition>(Obj(n, faces));
			Add<UISprite>(t.transform).spriteName = n;
			t.from = new Vector3(0, -200, 0);
			t.to = Vector3.zero;
			// A disabled tween never samples, so the face is placed at from by hand. Otherwise it
			// would sit at the origin until played.
			t.transform.localPosition = t.from;
			return t;
		};
		face.Happy = new[] { faceTween("Happy0"), faceTween("Happy1") };
		face.Sad = new[] { faceTween("Sad0"), faceTween("Sad1") };
		face.Normal = new[] { faceTween("Normal0") };
		face.Record = faceTween("Record");
	}

	static void BuildOver(Transform panel, UIManager ui, GameControl control, ShopManager shop)
	{
		// Unlike Main, Play, Guide and Day, the Over, Rank, Shop and About screens are created
		// active.
		Transform over = ui.Over = Obj("Over", panel);
		ScaleTween(over, 0, 1);
		Label("Label", Button("Share", over, control, "Share", 0, -200));
		Label("AD", over, 0, -600);
		Transform exit = Button("Exit", over, ui, "BackMain", 0, -400);
		ScaleTween(exit, 0, 1);
		Sprite("New", Obj("GameOver", over, 0, 400), "new");
		Transform num = Obj("OverNum", over, 0, 200);
		Sprite("New", num, "new", 200);
		Label("Add", num, 200, -100);
		Obj("Score", num);
		Obj("Gold", num, 0, -100);
		Button("About", over, ui, "ShowAbout", 200, -300);
		Label("Label", Button("Look", over, ui, "ShowAbout", 200, -500));
		// The Video button starts hidden and its label is added on the next line.
		ui.Video = Hidden(Button("Video", over, control, "OpenInterstisials", -200, -500));
		Label("Label", ui.Video);
		Transform shopButton = Button("Shop", over, ui, "ShowShop", -200, -300);
		Button("Rank", over, control, "OpenRank", -300, -400);
		// Fills the second ShopCan slot that BuildMain left null.
		shop.ShopCan[1] = Hidden(Obj("can", shopButton));
	}

	static void BuildRank(Transform panel, UIManager ui, GameControl control)
	{
		Transform rank = ui.Rank = Obj("Rank", panel);
		ScaleTween(rank, 0, 1);
		TweenPosition move = Tween<TweenPosition>(rank);
		// to is left at its default of zero, so the panel slides from y -100 up to its origin.
		move.from = new Vector3(0, -100, 0);
		Label("Label", Obj("rank", rank, 0, 600));
		Transform list = Obj("List", rank);
		control.Rank = new Transform[25];
		for (int i = 0; i < 25; i++)
		{
			// Row i sits at y = 500 - 40i; for example, row 0 is at 500 and row 24 at -460. Each
			// row has a name label and a score label.
			Transform row = control.Rank[i] = Obj(i.ToString(), list, 0, 500 - i * 40);
			Label("name", row, -100);
			Label("score", row, 100);
		}
		Button("Close", rank, control, "CloseRank", 300, 600);
		Button("Google", rank, control, "SDKRank", -300, 600);
	}

	static void BuildShop(Transform panel, UIManager ui, ShopManager shop)
	{
		Transform s = ui.Shop = Obj("Shop", panel);
		ScaleTween(s, 0, 1);
		shop.Gold = Sprite("Gold", s, "PingZi_C", -300, 600);
		shop.Focus = Obj("Focus", s, -300);
		Transform digits = Obj("GoldNum", s, 0, 600);
		shop.GlodNum = new UISprite[5];
		// Digit i sits at x = -30i, so the five digits span x 0 to -120 under GoldNum.
		for (int i = 0; i < 5; i++) shop.GlodNum[i] = Sprite(i.ToString(), digits, "0", -i * 30);
		string[] tabs = { "Item", "Path", "Role", "Scene", "Music" };
		Transform tabRow = Obj("Tabs", s);
		shop.Choose = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			// All five tabs call ChooseOne. Tab i sits at y = 400 - 100i; for example, Music (i =
			// 4) is at y 0.
			Transform tab = shop.Choose[i] = Button(tabs[i], tabRow, shop, "ChooseOne", -300, 400 - i * 100);
			Obj("line", tab);
			Hidden(Obj("can", tab));
		}
		Transform list = shop.ShopList = Obj("List", s, 39, -54);
		Add<UIPanel>(list);
		shop.ItemsPrefab = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			// Five slots, each a button that calls GetItem, at y = 400 - 150i; slot 4 is at y
			// -200.
			Transform slot = shop.ItemsPrefab[i] = Button("Slot" + i, list, shop, "GetItem", 0, 400 - i * 150);
			Add<UISprite>(Obj("Icon", slot, -100));
			Label("Des", slot);
			Obj("Equip", slot, 150);
			Label("Cost", slot, 150);
		}
		shop.Buy = Hidden(Button("Buy", s, shop, "BuyItem", 0, -600));
		ScaleTween(shop.Buy, 0, 1);
		Button("Close", s, ui, "CloseShop", 300, 600);
	}

	static void BuildGuide(Transform panel, UIManager ui, GuildeControl guide)
	{
		Transform gd = ui.Guide = Hidden(Obj("Guide", panel));
		// Seven entries so the steps can be indexed 1 to 6 by step number. Entry 0 stays null.
		Transform[] steps = new Transform[7];
		for (int i = 1; i <= 6; i++)
		{
			steps[i] = Hidden(Obj("Step" + i, gd));
			// The fade starts at factor 1, its end. Playing it forward finishes at once at alpha
			// 1, while playing it in reverse fades it out.
			AlphaTween(steps[i]).tweenFactor = 1;
		}
		// Step 1's three labels sit at y 200, 100 and 0.
		for (int i = 1; i <= 3; i++) Label("Label" + i, steps[1], 0, 300 - i * 100);
		for (int i = 0; i < 3; i++) Button(i.ToString(), steps[1], ui, "FirstSetLanguage", -100 + i * 100, -300);
		for (int i = 2; i <= 3; i++)
		{
			Label("Label", steps[i]);
			Button("Next", steps[i], ui, "NextGuilde", 0, -300 - i);
		}
		guide.ClickLabel = Label("Label", steps[4]);
		// Step 4 gets five pop-up marks and step 5 gets two, as built by Adds.
		guide.ClickAdd = Adds(steps[4], 5);
		guide.ItemLabel = Label("Label", steps[5]);
		guide.ItemAdd = Adds(steps[5], 2);
		guide.ShowItem = Obj("ShowItem", steps[5], 1000);
		Add<LayerMove>(guide.ShowItem).speed = 60;
		// The guide's sample reward uses the Guilde type, the one type BuildRewards skips.
		Item("Guilde", guide.ShowItem, RewardJudge.RewardType.Guilde);
		Label("Label", steps[6]);
		Button("High", steps[6], ui, "FirstSetBloom", -100, -300);
		Button("Low", steps[6], ui, "FirstSetBloom2", 100, -300);
	}

	/// <summary>
	/// Builds a row at y 200 with count hidden children at x = 60i, each at zero scale with a 0→1
	/// scale tween. For example, a count of 5 places them at 0, 60, 120, 180 and 240.
	/// </summary>
	static Transform[] Adds(Transform step, int count)
	{
		Transform row = Obj("Add", step, 0, 200);
		Transform[] adds = new Transform[count];
		for (int i = 0; i < count; i++)
		{
			adds[i] = Hidden(Obj(i.ToString(), row, i * 60));
			adds[i].localScale = Vector3.zero;
			ScaleTween(adds[i], 0, 1);
		}
		return adds;
	}

	static void BuildDay(Transform panel, UIManager ui)
	{
		Transform day = ui.Day = Hidden(Obj("Day", panel));
		for (int i = 1; i <= 5; i++)
		{
			// D1 to D5 sit at x = -200 + 80i, that is -120, -40, 40, 120 and 200. Each is dimmed
			// to grey, and its color tween runs from that grey to the default white.
			UISprite d = Sprite("D" + i, day, "day", -200 + i * 80, 200);
			d.color = new Color(0.3f, 0.3f, 0.3f);
			TweenColor c = Tween<TweenColor>(d.transform);
			c.from = d.color;
		}
		Tween<TweenColor>(Label("Label", day).transform).from = Color.white;
		Transform main = Button("Main", day, ui, "CloseDay", 0, -300);
		// Starts at zero scale, like the Jump sprite, until its scale tween grows it.
		main.localScale = Vector3.zero;
		ScaleTween(main, 0, 1);
	}

	static void BuildAbout(Transform panel, UIManager ui)
	{
		Transform about = ui.About = Obj("About", panel);
		AlphaTween(about);
		Hidden(Button("Close", about, ui, "CloseAbout", 300, 600));
		Button("Home", about, ui, "BackMain", -300, 600);
		Button("Left", about, ui, "ChangeAbout_Left", -300, 0);
		Button("Right", about, ui, "ChangeAbout_Right", 300, 0);
		Transform rotate = Obj("Rotate", about);
		Transform item = Hidden(Obj("Item", rotate));
		ui.PS = Obj("PS", item, 0, 400);
		Label("Label", ui.PS);
		// Buttons named 2000, 2001 and 2002 at x = -100, 0 and 100. Their colliders are disabled,
		// so they cannot be clicked until a script enables them.
		for (int i = 0; i < 3; i++) Button((2000 + i).ToString(), item, ui, "ShowTips", -100 + i * 100, 200).collider.enabled = false;
		Transform support = Obj("Support", rotate);
		Label("S1", support, -100);
		Label("S2", support, 100);
	}

	static void BuildShopLists(ShopManager shop)
	{
		Func<string, ShopManager.ShopType, int, int, int, ShopManager.ShopItemData> item = (icon, type, cost, level, describe) =>
			new ShopManager.ShopItemData { iconName = icon, type = type, cost = cost, level = level, describeID = describe };
		// Builds a scene template with two LayerMove layers at x 0 and 12, each with speed 1 and
		// totallength 24.
		Func<string, Transform> layered = name =>
		{
			Transform scene = Prefab(name);
			for (int i = 0; i < 2; i++)
			{
				LayerMove layer = Add<LayerMove>(Obj("Layer" + i, scene, i * 12));
				layer.speed = 1;
				layer.totallength = 24;
			}
			return scene;
		};
		shop.BJ = new List<ShopManager.ShopItemData> { item("BJ_A", ShopManager.ShopType.Scene, 0, 0, 3000), item("BJ_B", ShopManager.ShopType.Scene, 500, 5, 3001) };
		// In each list, entry 0 is the starting equipped item and costs 0. The same pattern
		// applies to CH, JS and YY.
		shop.BJ[0].state = ShopManager.EquipState.Equip;
		shop.BJ[0].change = layered("SceneA").gameObject;
		shop.BJ[1].change = layered("SceneB").gameObject;
		shop.BJ[0].addChange = Prefab("PathEffectA").gameObject;
		shop.BJ[1].addChange = Prefab("PathEffectB").gameObject;
		shop.CH = new List<ShopManager.ShopItemData> { item("CH_A", ShopManager.ShopType.Path, 0, 0, 3002), item("CH_B", ShopManager.ShopType.Path, 300, 1, 3003) };
		shop.CH[0].state = ShopManager.EquipState.Equip;
		shop.CH[0].change = new Texture2D(4, 4) { name = "CH_A" };
		shop.CH[1].change = new Texture2D(4, 4) { name = "CH_B" };
		shop.CH[1].OpenEffect = true;
		shop.DJ = new List<ShopManager.ShopItemData> { item("DJ_0", ShopManager.ShopType.Item, 100, 0, 3004), item("DJ_1", ShopManager.ShopType.Item, 100, 0, 3005),
			item("DJ_10", ShopManager.ShopType.Item, -1, 0, 3006), item("DJ_11", ShopManager.ShopType.Item, -1, 0, 3007), item("DJ_12", ShopManager.ShopType.Item, -1, 0, 3008) };
		// Only the first two items get a maxCount of 3.
		shop.DJ[0].maxCount = shop.DJ[1].maxCount = 3;
		shop.JS = new List<ShopManager.ShopItemData> { item("JS_C_1", ShopManager.ShopType.Role, 0, 0, 3009), item("JS_C_2", ShopManager.ShopType.Role, 800, 1, 3010) };
		shop.JS[0].state = ShopManager.EquipState.Equip;
		foreach (ShopManager.ShopItemData role in shop.JS)
		{
			// Each role's model template is named after its iconName and carries an Animator.
			Transform model = Prefab(role.iconName);
			Add<Animator>(model);
			role.change = model.gameObject;
		}
		shop.YY = new List<ShopManager.ShopItemData> { item("YY_1", ShopManager.ShopType.Music, 0, 0, 3011), item("YY_2", ShopManager.ShopType.Music, 200, 0, 3012) };
		shop.YY[0].state = ShopManager.EquipState.Equip;
		shop.YY[0].change = new AudioClip { name = "YY_1" };
		shop.YY[1].change = new AudioClip { name = "YY_2" };
	}

	// A reward: the root moves left, the body takes the random offset, the item is what the player taps.
	static Transform Item(string name, Transform body, RewardJudge.RewardType type)
	{
		Transform item = Obj(name, body);
		// Same UI layer as the buttons, with a collider, so the reward can be tapped.
		item.gameObject.layer = 5;
		Add<Collider>(item);
		Add<UISprite>(item).spriteName = name;
		Add<RewardJudge>(item).type = type;
		return item;
	}

	static void BuildRewards(RewardManager reward)
	{
		reward.Items = new List<RewardManager.ItemStruct>();
		// One template per RewardType except Guilde, named after the type, with the hierarchy root
		// → Body → item. Bat, Wrong and Hot count as rare and get min 0, max 1, alone set and add
		// cleared. All other types get min 1, max 2.
		foreach (RewardJudge.RewardType type in Enum.GetValues(typeof(RewardJudge.RewardType)))
		{
			if (type == RewardJudge.RewardType.Guilde) continue;
			Transform root = Prefab(type.ToString());
			Add<LayerMove>(root).speed = 60;
			Item(type.ToString(), Obj("Body", root), type);
			bool rare = type == RewardJudge.RewardType.Bat || type == RewardJudge.RewardType.Wrong || type == RewardJudge.RewardType.Hot;
			reward.Items.Add(new RewardManager.ItemStruct { prefab = root, min = rare ? 0 : 1, max = rare ? 1 : 2, alone = rare, add = !rare });
		}
	}

	// The language lists: id|EN|CN|JN a line; 1xxx system texts, 2xxx achievement tips, 3xxx shop descriptions.
	static void LoadLanguages(LanguageManager language)
	{
		language.SysLanguage = new List<LanguageManager.LanguageData>();
		language.ItemLanguage = new List<LanguageManager.LanguageData>();
		language.ShopLanguage = new List<LanguageManager.LanguageData>();
		// Reads Languages.txt from the program's base directory. File.ReadAllLines throws if the
		// file is missing.
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Languages.txt")))
		{
			string[] p = line.Split('|');
			// Lines with fewer than four fields are skipped, blank ones included, and fields after
			// the fourth are ignored.
			if (p.Length < 4) continue;
			// The id itself is not stored, so a text's place in its list is set by file order.
			// Only the id's first character picks the list: for example, 2001 goes to
			// ItemLanguage, and any id not starting with 1 or 2 goes to ShopLanguage. An empty id
			// field makes p[0][0] throw.
			LanguageManager.LanguageData d = new LanguageManager.LanguageData { EN = p[1], CN = p[2], JN = p[3] };
			(p[0][0] == '1' ? language.SysLanguage : p[0][0] == '2' ? language.ItemLanguage : language.ShopLanguage).Add(d);
		}
	}
}

// The camera's bloom and blur: renderer parts, placeholders here.
public class Bloom : MonoBehaviour { }
public class Blur : MonoBehaviour { }
