using UnityEngine;

// The start scene's flag: the game has been started through it.
public class StartFlag : MonoBehaviour
{
	static public bool isStart = false;

	void Awake ()
	{
		isStart = true;
	}
}
