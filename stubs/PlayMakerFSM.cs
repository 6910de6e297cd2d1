// Stand-in for PlayMaker's state machine component, a plug-in that is not rebuilt:
// it keeps the last event that it got and logs it with its object's name.
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	public string lastEvent;

	public void SendEvent(string eventName)
	{
		lastEvent = eventName;
		Debug.Log(gameObject.name + " got event " + eventName);
	}
}
