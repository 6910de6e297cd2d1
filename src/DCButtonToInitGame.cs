/*
 * On click, replaces the global user data on DataClass with a fresh UserData.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCButtonToInitGame : DCButtonToAction {

	public override void ButtonAct () {
		DataClass.Instance.userData = new UserData ();

	}
}
