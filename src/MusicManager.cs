/*
 * Stores volumes per track in a shared dictionary; setting a track again overwrites it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicManager
{
	static public Dictionary<int, float> volumes = new Dictionary<int, float> ();

	static public void setVolume (float volume, int track)
	{
		volumes [track] = volume;
	}
}
