/*
 * Serializable user state: today's conquest score, starting at zero, and a rank cache.
 */
using UnityEngine;

[System.Serializable]
public class UserData
{
	public int todayConquestScore = 0;
	public RankCache rankCache = new RankCache ();
}
