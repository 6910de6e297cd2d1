/*
 * On click, asks PrefabProvider to instantiate one prefab by reference and one by name.
 */
using UnityEngine;

public class DCButtonToInstance : DCButtonToAction {
	
	public GameObject prefabObj 		= null;
	public string prefabName			= null;	
	public string arg 					= null;
	public string parentTag				= null;
	
	public override void ButtonAct()
	{
		// An empty arg or parentTag is passed as null, and both calls run on every click.
		PrefabProvider.Instance.InstancePrefab(prefabObj, string.IsNullOrEmpty(arg) ? null: arg, string.IsNullOrEmpty(parentTag) ? null : parentTag);

		PrefabProvider.Instance.InstancePrefab(prefabName, string.IsNullOrEmpty(arg) ? null: arg, string.IsNullOrEmpty(parentTag) ? null : parentTag);
	}
}
