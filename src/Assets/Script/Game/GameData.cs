/*
 * Static game state shared by every script, with nothing saved by itself here. GameControl.Awake
 * fills the persistent counters from SaveManager, and the other scripts read and change the fields
 * directly.
 */
using UnityEngine;

/// <summary>
/// This class will save your sense of key value. We will
/// call it with Static in this project.
/// </summary>
public class GameData
{
    /// <summary>
    /// State Type
    /// </summary>
    public enum StateType
    {
        None,
        Main,
        Play,
        Over,
    }
    public static StateType nowState;


    public static int Days = 1;

    /// <summary>
    /// Dead Type
    /// </summary>
    public enum DeadType
    {
        Normal,
        Bat,
        Touch,
        Wrong,
    }

    public static float Speed;
    public static float AniSpeed;

    public static int MaxNum;
    public static int NextNum;
    /// <summary>
    /// Running score, held as a float; it is truncated into NextNum when the last life is lost.
    /// </summary>
    public static float NowNum;

    public static int MaxCombo;
    public static int NextCombo;
    public static int NowCombo;

    public static int NextGold;
    public static int NowGold;
    public static int MaxGold;

    public static int Addition;
    /// <summary>
    /// Remaining lives: a judged miss lowers it, and the run ends when it reaches 0.
    /// </summary>
    public static int Life;
    public static int Rate;

    public static bool RateShow;
    public static bool First;
    public static bool Immune;
    public static bool CanShare;
    public static bool CanBill;
    public static bool Day;

    public static int Dead_Normal;
    public static int Dead_Touch;
    public static int Dead_Bat;
    public static int Dead_Wrong;

    public static int PlayCount;

    public static int Eat_Candy;
    public static int Eat_Lolly;
    public static int Eat_Hot;
    public static int Eat_Ice;
    public static int Eat_Speed;

    public static int Eat_Score;
    public static int Eat_Gold;
    public static int Eat_Wrong;

    public static string Last_Buy;

    public static bool Pause;

    public static DeadType Dead;

    public static int Lucky;
}
