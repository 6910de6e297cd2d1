// The host's part of the start scene: makes the scene's objects with the game's classes in the
// order a scene loads them, runs a frame, then clicks or presses what each line of input names.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static T MakeButton<T>(string name) where T : DCButtonToAction, new()
	{
		GameObject obj = new GameObject(name);
		obj.AddComponent<Button>();
		return obj.AddComponent<T>();
	}

	static void Main()
	{
		new GameObject("Start").AddComponent<StartFlag>();
		new GameObject("Setting").AddComponent<SettingData>();
		GameObject popup = new GameObject("Popup");
		popup.AddComponent<PlayMakerFSM>();
		Player.Scene.Remove(popup); // a prefab is an asset, not an object of the scene
		new GameObject("Prefabs").AddComponent<PrefabProvider>().prefabs.Add(popup);
		new GameObject("FileTest").AddComponent<FileTestManager>();
		GameObject window = new GameObject("Window");
		window.tag = "UIRoot";
		window.AddComponent<PlayMakerFSM>();

		MakeButton<DCButtonToClose>("Close").parentObj = window;
		DCButtonToEvent toEvent = MakeButton<DCButtonToEvent>("Event");
		toEvent.fsmObjName = "Window";
		toEvent.eventName = "OPEN";
		DCButtonToInstance toInstance = MakeButton<DCButtonToInstance>("Instance");
		toInstance.prefabName = "Popup";
		toInstance.arg = "SHOW";
		toInstance.parentTag = "UIRoot";
		MakeButton<DCButtonToInitGame>("InitGame");

		Player.Frame();
		Console.WriteLine("GUI buttons: " + string.Join(", ", Player.Labels));
		Console.WriteLine("Clickable: " + string.Join(", ", Player.Scene.FindAll(o => o.GetComponent<Button>() != null).ConvertAll(o => o.name)));

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			GameObject target = GameObject.Find(line);
			Button button = target == null ? null : target.GetComponent<Button>();
			if (button != null)
				button.onClick.Invoke();
			else
				Player.Press(line);
			Player.Frame();
			Console.WriteLine("Active: " + string.Join(", ", Player.Scene.FindAll(o => o.activeSelf).ConvertAll(o => o.name)));
			Console.WriteLine("todayConquestScore: " + DataClass.Instance.userData.todayConquestScore);
		}
	}
}
