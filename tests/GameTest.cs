using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh game: the statics of the game, the stand-ins and the host set back, as a new process has them.
public abstract class GameTest
{
	protected readonly StringWriter Out = new StringWriter();

	protected GameTest()
	{
		Fresh();
		Console.SetOut(Out);
	}

	protected static void Fresh()
	{
		foreach (Assembly a in new[] { typeof(GameData).Assembly, typeof(Engine).Assembly, typeof(Host).Assembly })
			foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters))
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer == null) continue;
				// A type initializer runs once per process, so call it again directly.
				DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, typeof(GameTest).Module, true);
				ILGenerator il = init.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				init.Invoke(null, null);
			}
	}

	// Starts the game as a player who has played before, on the main screen, unless the guide is wanted.
	protected void Start(bool played = true)
	{
		if (played) PlayerPrefs.SetInt("NewFirst", 1);
		Host.Start(null);
		Host.Wait(0.5f);
		if (played) { Host.Wait(5); Press("Day/Main"); Host.Wait(0.5f); }
	}

	protected static void Press(string path) { Assert.True(Host.Press(path), path); }
	protected static Transform UI(string path) { return Scene.UIPanel.transform.Find(path); }
	protected static string Text(string path) { return UI(path).GetComponent<UILabel>().text; }
	protected static bool Shown(string path) { return UI(path).gameObject.activeInHierarchy; }

	// Waits for the jump window, then taps in it.
	protected static void TapInWindow()
	{
		for (int i = 0; i < 300 && !JudgeControl._Instance.canClick; i++) Host.Wait(Host.FrameTime);
		Host.Tap();
	}

	// Taps in each jump window until the named food is on the screen out of a window, then touches it.
	protected static void Eat(string name)
	{
		for (int i = 0; i < 600 && (Host.Find(name)?.collider == null || JudgeControl._Instance.canClick); i++)
			if (JudgeControl._Instance.canClick) Host.Tap(); else Host.Wait(Host.FrameTime);
		Host.Tap(name);
	}

	// Waits for the jump window to open and close with no tap.
	protected static void Miss()
	{
		for (int i = 0; i < 300 && !JudgeControl._Instance.canClick; i++) Host.Wait(Host.FrameTime);
		for (int i = 0; i < 300 && JudgeControl._Instance.canClick; i++) Host.Wait(Host.FrameTime);
	}

	// Starts a run and taps "one", "two", "go".
	protected static void Run(int taps = 3)
	{
		Press("Main/Play");
		for (int i = 0; i < taps; i++) TapInWindow();
	}

	protected static void EndRun()
	{
		for (int i = 0; i < 20 && GameData.nowState == GameData.StateType.Play; i++) Miss();
		Host.Wait(3);
	}
}
