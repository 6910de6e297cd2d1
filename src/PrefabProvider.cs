/*
 * Registers itself as the shared instance in Awake and clones a prefab, given directly or found by
 * name in its list, optionally parenting the clone under a tagged active object and sending it an
 * event.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabProvider : MonoBehaviour
{
	static public PrefabProvider Instance;

	public List<GameObject> prefabs = new List<GameObject> ();

	void Awake ()
	{
		Instance = this;
	}

	public GameObject InstancePrefab (GameObject prefab, string arg, string parentTag)
	{
		if (prefab == null)
			return null;

		GameObject obj = Instantiate (prefab);

		if (parentTag != null)
			obj.transform.parent = GameObject.FindWithTag (parentTag).transform;

		PlayMakerFSM fsm = obj.GetComponent<PlayMakerFSM> ();
		if (arg != null && fsm != null)
			fsm.SendEvent (arg);

		return obj;
	}

	public GameObject InstancePrefab (string prefabName, string arg, string parentTag)
	{
		// An unknown name makes Find return null, so nothing is cloned.
		return InstancePrefab (prefabs.Find (p => p.name == prefabName), arg, parentTag);
	}
}
