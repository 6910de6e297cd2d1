/*
 * Makes one shared helper on first use that destroys or deactivates an object, or gets the
 * PlayMaker state machine on the active object with a given name.
 */
using UnityEngine;

public class GameObjectProvider
{
	static GameObjectProvider instance;

	static public GameObjectProvider Instance {
		get {
			if (instance == null)
				instance = new GameObjectProvider ();
			return instance;
		}
	}

	public void KillObject (GameObject obj)
	{
		Object.Destroy (obj);
	}

	public void QuitObject (GameObject obj)
	{
		obj.SetActive (false);
	}

	public PlayMakerFSM GetFSM (string name)
	{
		return GameObject.Find (name).GetComponent<PlayMakerFSM> ();
	}
}
