/*
 * On click, sends eventName to a PlayMaker FSM found by name through GameObjectProvider and to the
 * directly assigned fsmObj.
 */
using UnityEngine;

public class DCButtonToEvent : DCButtonToAction
{
	public PlayMakerFSM fsmObj			 			= null; //read
	public string fsmObjName						= null; //read
	public string eventName							= null;	
	
	public override void ButtonAct()
	{
		// When both targets are set, both receive the event.
		if(!string.IsNullOrEmpty(fsmObjName))
		{
			PlayMakerFSM fsm = GameObjectProvider.Instance.GetFSM(fsmObjName);
			fsm.SendEvent(eventName);
		}
			
		if(fsmObj != null)
		{
			fsmObj.SendEvent(eventName);
		}
	}
}
