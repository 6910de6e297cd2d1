/*
 * Registers itself as the shared instance in Awake; Refresh makes rankList the very list the rank
 * cache keeps for the configured display type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankUI : MonoBehaviour
{
	static public RankUI Instance;

	public List<Hashtable> rankList = new List<Hashtable> ();

	void Awake ()
	{
		Instance = this;
	}

	public void Refresh ()
	{
		rankList = DataClass.Instance.userData.rankCache.rankCache [SettingData.Instance.rankDisplayType];
	}
}
