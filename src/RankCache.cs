/*
 * Keeps rank entries in four lists indexed by rank type; AddRankData wraps rank, score and name in
 * a Hashtable and appends it unsorted, and a type outside that range throws
 * IndexOutOfRangeException.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// The ranks of each rank type, 0 to 3.
[System.Serializable]
public class RankCache
{
	public List<Hashtable>[] rankCache = new List<Hashtable>[4];

	public RankCache ()
	{
		for (int i = 0; i < rankCache.Length; i++)
			rankCache [i] = new List<Hashtable> ();
	}

	public void AddRankData (int type, int rank, int score, string name)
	{
		Hashtable data = new Hashtable ();
		data ["rank"] = rank;
		data ["score"] = score;
		data ["name"] = name;
		rankCache [type].Add (data);
	}
}
