/*
 * On click, hands parentObj to GameObjectProvider, killing it when closeAndDestroy is set and
 * quitting it otherwise.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

// 버튼을 누르면 오브젝트를 닫는다.
public class DCButtonToClose : DCButtonToAction {

	public GameObject parentObj 		= null;
	public bool closeAndDestroy 		= false;
	public bool ignoreWaitEndOfFrame	= false;
	
	public override void ButtonAct()
	{
		// StartCoroutine needs an active object, so an inactive one closes at once; otherwise the
		// close waits for end of frame unless ignoreWaitEndOfFrame is set.
		if(this.gameObject.activeSelf == true)
		{
			if (ignoreWaitEndOfFrame)
			{
				Close();
			}
			else
			{
				StartCoroutine(CloseAct());
			}
		}
		else
		{
			Close();
		}
	}

	
	IEnumerator CloseAct ()
	{
		yield return new WaitForEndOfFrame();

		Close();
	}

	void Close ()
	{
		if (closeAndDestroy) {

			GameObjectProvider.Instance.KillObject (parentObj);

		} else {
			GameObjectProvider.Instance.QuitObject (parentObj);
		}		
	}
}
