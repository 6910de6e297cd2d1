/*
 * Resets state that tests would otherwise carry over: paths, culture, PlayerPrefs, scene, the
 * StartFlag and SettingData statics and DCFileManager.userID; helpers add objects and buttons,
 * click them, and build or list string-keyed Hashtables.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new scene and a new run of the game in a fresh temporary folder, and reads the engine's log.
public class GameTest
{
	/// <summary>
	/// Debug.Log writes to the console, so after SetOut its output lands here.
	/// </summary>
	protected StringWriter log = new StringWriter();

	public GameTest()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		Application.persistentDataPath = Path.Combine(folder, "persistent");
		Application.dataPath = Path.Combine(folder, "data");
		// en-US maps to SystemLanguage.Unknown, so settings take the english default unless a test
		// sets another culture.
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		PlayerPrefs.DeleteAll();
		Player.Scene.Clear();
		// Left false, a SettingData removes itself unless the test adds a StartFlag first.
		StartFlag.isStart = false;
		SettingData.Instance = null;
		DCFileManager.userID = string.Empty;
		Console.SetOut(log);
	}

	protected static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	protected static T AddButton<T>(string name) where T : DCButtonToAction, new()
	{
		GameObject obj = new GameObject(name);
		obj.AddComponent<Button>();
		return obj.AddComponent<T>();
	}

	protected static void Click(Component button)
	{
		button.GetComponent<Button>().onClick.Invoke();
	}

	protected static Hashtable Table(params string[] keys)
	{
		Hashtable table = new Hashtable();
		foreach (string key in keys)
			table[key] = key;
		return table;
	}

	protected static string[] Keys(object table)
	{
		// Sorted because a Hashtable's key order is unspecified, so tests can compare to fixed
		// arrays.
		string[] keys = new string[((IDictionary)table).Count];
		((IDictionary)table).Keys.CopyTo(keys, 0);
		Array.Sort(keys);
		return keys;
	}
}
