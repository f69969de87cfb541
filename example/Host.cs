// The host's part that the Unity player does: the frame loop, touches, keys, button clicks and the pop-ups' answers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	public const float FrameTime = 1f / 60;

	public static void Start(string prefsFile)
	{
		if (prefsFile != null) PlayerPrefs.UseFile(prefsFile);
		Scene.Build();
	}

	public static void Wait(float seconds)
	{
		// Rounds to whole frames, so 0.5 s runs 30 frames of 1/60 s and anything under half a
		// frame runs none; it stops early once the game has quit.
		for (int i = 0; i < Math.Round(seconds / FrameTime) && !Application.HasQuit; i++) Engine.Frame(FrameTime);
	}

	// The first active object of that name, one that can be touched first; food only while it is on the screen.
	public static Transform Find(string name)
	{
		IEnumerable<GameObject> named = Engine.Objects.Where(g => g.name == name && g.activeInHierarchy && (g.GetComponent<RewardJudge>() == null || OnScreen(g.transform)));
		// Prefers a match with a collider and falls back to the first match; null when nothing
		// matches.
		GameObject found = named.FirstOrDefault(g => g.GetComponent<Collider>() != null) ?? named.FirstOrDefault();
		return found == null ? null : found.transform;
	}

	public static void Tap(string name = null)
	{
		// "banner" is checked before any lookup, so an object with that name can never be tapped
		// by name.
		if (name == "banner") { GoogleMobileAdBanner.Current.Tap(); return; }
		Transform t = name == null ? null : Find(name);
		if (name != null && t == null) { Console.WriteLine("nothing named " + name); return; }
		Input.Press(KeyCode.Mouse0, t == null ? new Vector3(-5000, -5000, 0) : t.position);
		// One frame is run so that Update code reading Input.GetKeyDown sees the press.
		Engine.Frame(FrameTime);
	}

	public static void Key(string name)
	{
		KeyCode key;
		if (!Enum.TryParse(name, true, out key)) { Console.WriteLine("no key " + name); return; }
		Input.Press(key, Input.mousePosition);
		Engine.Frame(FrameTime);
	}

	// The screen spans Screen.width by Screen.height around the centre.
	static bool OnScreen(Transform t)
	{
		// World position against half the screen size; the division is integer, so a width of 1081
		// gives 540.
		return Math.Abs(t.position.x) <= Screen.width / 2 && Math.Abs(t.position.y) <= Screen.height / 2;
	}

	static bool Shrunk(Transform t)
	{
		// A zero x scale anywhere up the parent chain counts as hidden; y and z are not checked.
		for (; t != null; t = t.parent) if (t.localScale.x == 0) return true;
		return false;
	}

	// Clicks the button at that path under the UI panel, as NGUI does: only an active button with an enabled collider, not scaled to zero; a toggle flips.
	public static bool Press(string path)
	{
		Transform t = path == null ? null : Scene.UIPanel.transform.Find(path);
		if (t == null || !t.gameObject.activeInHierarchy || t.GetComponent<UIButton>() == null || !t.collider.enabled || Shrunk(t))
		{
			Console.WriteLine("cannot press " + path);
			return false;
		}
		// lastHit is set before the click handlers run, because handlers such as NextGuilde,
		// SetLanguage and ShowTips read UICamera.lastHit.collider.
		UICamera.lastHit = new RaycastHit { collider = t.collider };
		foreach (EventDelegate d in t.GetComponent<UIButton>().onClick) d.Execute();
		UIToggle toggle = t.GetComponent<UIToggle>();
		// The toggle flips only after the onClick handlers, so those handlers still see the old
		// value.
		if (toggle != null) toggle.value = !toggle.value;
		return true;
	}

	public static void Pause()
	{
		// Pauses and resumes with no frame between; UIManager opens its pause screen on the pause
		// call while playing.
		Engine.ApplicationPause(true);
		Engine.ApplicationPause(false);
	}

	public static void Answer(string result)
	{
		if (AndroidPopUp.Open == null) { Console.WriteLine("no pop-up is open"); return; }
		AndroidDialogResult answer;
		if (!Enum.TryParse(result, true, out answer)) { Console.WriteLine("no answer " + result); return; }
		AndroidPopUp.Open.Answer(answer);
	}

	static bool Visible(Transform t)
	{
		if (!t.gameObject.activeInHierarchy || Shrunk(t)) return false;
		for (; t != null; t = t.parent)
		{
			TweenAlpha a = t.GetComponent<TweenAlpha>();
			if (a != null && a.value <= 0) return false;
		}
		return true;
	}

	static string PathOf(Transform t)
	{
		string path = t.name;
		// The path is relative to the UI panel, the same form that Press hands to Transform.Find.
		for (t = t.parent; t != null && t.gameObject != Scene.UIPanel; t = t.parent) path = t.name + "/" + path;
		return path;
	}

	// What the screen shows: the state, each visible label and sprite (a row of digit sprites read as one number), what can be tapped.
	public static string Show()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("state: " + GameData.nowState + (GameData.Pause ? " (paused)" : "") + ", gold " + GameData.NowGold + ", best " + GameData.MaxNum
			+ (GameData.nowState == GameData.StateType.Play ? ", life " + GameData.Life + ", combo " + GameData.NowCombo + ", score " + (int)GameData.NowNum : "")
			+ (JudgeControl._Instance.canClick ? ", jump window open" : "") + (Time.timeScale == 0 ? ", time frozen" : ""));
		CameraEffect camera = Camera.main.GetComponent<CameraEffect>();
		s.AppendLine("camera: bloom " + (camera.Bloom.enabled ? "on" : "off") + ", blur " + (camera.Blur.enabled ? "on" : "off"));
		List<string> buttons = new List<string>(), items = new List<string>();
		List<Transform> all = new List<Transform>();
		Collect(Scene.UIPanel.transform, all);
		foreach (Transform t in all.Where(Visible))
		{
			UILabel label = t.GetComponent<UILabel>();
			if (label != null && label.text != string.Empty) s.AppendLine("  " + PathOf(t) + ": \"" + label.text.Replace("\n", "\\n") + "\"");
			// A row is the visible direct children that carry a UISprite. It counts only if each
			// has a single digit name and no children, and it is read in rising localPosition.x.
			// For example, "7" at x -40 and "3" at x 0 read as 73.
			List<UISprite> digits = t.Cast<Transform>().Where(Visible).Select(c => c.GetComponent<UISprite>()).Where(d => d != null).ToList();
			if (digits.Count > 0 && digits.All(d => d.transform.childCount == 0 && d.spriteName.Length == 1 && char.IsDigit(d.spriteName[0])))
				s.AppendLine("  " + PathOf(t) + ": " + string.Concat(digits.OrderBy(d => d.transform.localPosition.x).Select(d => d.spriteName)));
			UISprite sprite = t.GetComponent<UISprite>();
			// Single digit sprites are skipped here because they show up in their row, and food is
			// listed under items instead.
			if (sprite != null && t.GetComponent<RewardJudge>() == null && !(sprite.spriteName.Length == 1 && char.IsDigit(sprite.spriteName[0])))
				s.AppendLine("  " + PathOf(t) + ": [" + sprite.spriteName + "]");
			if (t.GetComponent<UIToggle>() != null) s.AppendLine("  " + PathOf(t) + ": " + (t.GetComponent<UIToggle>().value ? "checked" : "unchecked"));
			if (t.GetComponent<UIButton>() != null && t.collider.enabled) buttons.Add(PathOf(t));
			if (t.GetComponent<RewardJudge>() != null && OnScreen(t)) items.Add(t.name);
		}
		s.AppendLine("buttons: " + string.Join(", ", buttons));
		if (items.Count > 0) s.AppendLine("items: " + string.Join(", ", items));
		if (GoogleMobileAdBanner.Current != null && GoogleMobileAdBanner.Current.IsShown) s.AppendLine("banner: shown (tap banner)");
		if (AndroidPopUp.Open != null) s.AppendLine("pop-up open: answer it");
		return s.ToString();
	}

	static void Collect(Transform t, List<Transform> list)
	{
		foreach (Transform c in t) { list.Add(c); Collect(c, list); }
	}

	// Runs one typed command; false when the game has quit.
	public static bool Run(string line)
	{
		// The first word is the command and the trimmed rest is its argument, null when there is
		// none.
		string[] p = line.Trim().Split(new[] { ' ' }, 2);
		string arg = p.Length > 1 ? p[1].Trim() : null;
		switch (p[0])
		{
			// Parses with the invariant culture so "0.5" reads the same everywhere; a missing or
			// bad number prints the help.
			case "wait": float seconds; if (float.TryParse(arg, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out seconds)) Wait(seconds); else goto default; break;
			case "tap": Tap(arg); break;
			case "key": Key(arg); break;
			case "press": Press(arg); break;
			case "pause": Pause(); break;
			case "answer": Answer(arg); break;
			case "show": Console.Write(Show()); break;
			case "quit": return false;
			case "": break;
			default: Console.WriteLine("commands: wait S, tap [NAME], key NAME, press PATH, pause, answer RESULT, show, quit"); break;
		}
		// Every command other than quit returns false once the game has quit.
		return !Application.HasQuit;
	}
}
