/*
 * Thin static wrappers over PlayerPrefs; loading a missing key returns 0 or an empty string.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour {

	public static void Save(string n,int c){
		PlayerPrefs.SetInt(n,c);
	}
	public static void Save(string n,string c){
		PlayerPrefs.SetString(n,c);
	}
	public static int Load(string n){
		return PlayerPrefs.GetInt(n);
	}
	public static string LoadString(string n){
		return PlayerPrefs.GetString(n);
	}
}
