/*
 * Wraps a Hashtable and merges newer data into it: overwrite replaces it with a deep copy, append
 * adds only missing keys, and update also drops keys that are absent from the new data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DCFileBodyHashtable
{

	public Hashtable fileBody;

	#region construct

	// constructor
	public DCFileBodyHashtable (Hashtable body)
	{
		fileBody = body;
	}

	#endregion construct

	#region version control

	public void versionOverwrite(Hashtable newData)
	{
		fileBody.Clear();
		fileBody = DCUtility.DeepCopy<Hashtable>(newData);
	}
	public void versionAppend (Hashtable newData)
	{
		if (fileBody == null || newData == null) {
						return;
				}
		foreach (string key in newData.Keys) {
						if (!fileBody.ContainsKey (key)) {
								fileBody [key] = newData [key];
						}
				}
	}

	/// <summary>
	/// Example: body {a:1,b:2} and new {b:9,c:3} give {b:2,c:3}. Existing values are kept and
	/// missing keys are added. Stale keys are removed after the scan, because removing keys during
	/// enumeration would throw.
	/// </summary>
	public void versionUpdate (Hashtable newData)
	{

		List<string> removeList = new List<string> ();

		if (fileBody == null || newData == null) {
						return;
				}



		foreach (string key in newData.Keys) {
						if (!fileBody.ContainsKey (key)) {
								fileBody [key] = newData [key];
						}
				}

		foreach (string key in fileBody.Keys) {
			
			if (!newData.ContainsKey(key))
			{
				removeList.Add(key);
			}
	
		}

		foreach (string key in removeList) {

			fileBody.Remove(key);
	
		}
	
		removeList.Clear ();
	}

	#endregion version control
}
