/*
 * Serializable container for one saved data file: a version, a name, a merge policy, read and
 * write timestamps, and an untyped body. versionControl merges a newer DCFileData into this one
 * according to the newer file's policy. It handles bodies that are a Hashtable or a
 * Dictionary<string,Hashtable>, and then adopts the newer version. Constructors without a version
 * start at 0.0.0, and those without a policy use noControl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]
public class DCFileData
{

	public System.Version version;
	public string fileName;
	/// <summary>
	/// When versionControl picks how to merge, it reads this field from the incoming file, not from
	/// this one.
	/// </summary>
	public DCFileVersionControlType versionControlType;
	public System.DateTime readTime;
	public System.DateTime writeTime;
	/// <summary>
	/// The body is typed as object so one class can carry any serializable body, but merging only
	/// understands Hashtable and Dictionary&lt;string,Hashtable&gt;.
	/// </summary>
	public object fileBody;

	public DCFileData ()
	{
	}
	#region construct

	public DCFileData (System.Version ver, string name)
	{
		this.version = ver;
		this.fileName = name;
		this.versionControlType = DCFileVersionControlType.noControl;

	}

	public DCFileData (string name)
	{

		version = new System.Version (0, 0, 0);
		fileName = name;
		versionControlType = DCFileVersionControlType.noControl;

	}

	public DCFileData (System.Version ver, string name, DCFileVersionControlType cType)
	{
		this.version = ver;
		this.fileName = name;
		this.versionControlType = cType;
	}

	public DCFileData (string name, DCFileVersionControlType cType)
	{
		version = new System.Version (0, 0, 0);
		fileName = name;
		versionControlType = cType;
	}

	public DCFileData (string name, object body)
	{
		version = new System.Version (0, 0, 0);
		fileName = name;
		versionControlType = DCFileVersionControlType.noControl;
		fileBody = body;
	}

	public DCFileData (System.Version ver, string name, DCFileVersionControlType cType, object body)
	{
		this.version = ver;
		this.fileName = name;
		this.versionControlType = cType;
		this.fileBody = body;
	}

	public DCFileData (string name, DCFileVersionControlType cType, object body)
	{
		version = new System.Version (0, 0, 0);
		fileName = name;
		versionControlType = cType;
		fileBody = body;
	}

	#endregion construct

	#region properties

	public object FileBody {
		get {
			return fileBody;
		}
		set {
			fileBody = value;
		}
	}

	#endregion properties


	#region version control

	/// <summary>
	/// Returns without change on null input, a null body on either side, or differing body types.
	/// DCDefault and noControl also return early, so the version stays as it was. The other
	/// policies fall through and adopt newVersion.version.
	/// </summary>
	public virtual void versionControl (DCFileData newVersion)
	{

		if (newVersion == null) {
						return;
				}

		if (fileBody == null || newVersion.FileBody == null) {
						return;
				}

		if (fileBody.GetType () != newVersion.FileBody.GetType ()) {
						return;
				}

		switch (newVersion.versionControlType) {

		case DCFileVersionControlType.DCDefault :
		case DCFileVersionControlType.noControl :
				return;
		case DCFileVersionControlType.overwrite :
				{
						versionControlOverwrite (newVersion.fileBody);
						break;
				}
				
		case DCFileVersionControlType.append :
				{
						versionControlAppend (newVersion.fileBody);
						break;
				}
				
		case DCFileVersionControlType.update :
				{
						versionControlUpdate (newVersion.fileBody);
						break;
				}
		}	
		version = newVersion.version;
	}

	private void versionControlOverwrite (object newBody)
	{
		fileBody = newBody;
	}

	/// <summary>
	/// Dispatches on the stored body's runtime type. For any other type nothing is merged, yet
	/// versionControl still takes the new version.
	/// </summary>
	private void versionControlAppend (object newBody)
	{
		if (fileBody.GetType () == typeof(Hashtable)) {
						hashtableVersionAppend (fileBody as Hashtable, newBody as Hashtable);
				}

		if (fileBody.GetType () == typeof(Dictionary<string,Hashtable>)) {
						dicHashtableVersionAppend (fileBody as Dictionary<string,Hashtable>, newBody as Dictionary<string,Hashtable>);
				}
	}

	private void versionControlUpdate (object newBody)
	{
		if (fileBody.GetType () == typeof(Hashtable)) {
						hashtableVersionUpdate (fileBody as Hashtable, newBody as Hashtable);
				}

		if (fileBody.GetType () == typeof(Dictionary<string,Hashtable>)) {
						dicHashtableVersionUpdata (fileBody as Dictionary<string,Hashtable>, newBody as Dictionary<string,Hashtable>);
				}
	}

	/// <summary>
	/// Adds only the keys missing from oldData; values of keys that both sides share stay as they
	/// were.
	/// </summary>
	private void hashtableVersionAppend (Hashtable oldData, Hashtable newData)
	{
		if (oldData == null || newData == null) {
						return;
				}

		foreach (string key in newData.Keys) {
						if (!oldData.ContainsKey (key)) {
								oldData [key] = newData [key];
						}
				}
	}

	/// <summary>
	/// Example: old {hp:5, gold:2} and new {hp:9, exp:1} become {hp:5, exp:1}. Keys to drop are
	/// gathered first and removed in a second pass, because a Hashtable cannot be changed while its
	/// keys are enumerated.
	/// </summary>
	public void hashtableVersionUpdate (Hashtable oldData, Hashtable newData)
	{

		List<string> removeList = new List<string> ();

		if (oldData == null || newData == null) {
						return;
				}

		foreach (string key in newData.Keys) {
						if (!oldData.ContainsKey (key)) {
								oldData [key] = newData [key];
						}
				}

		foreach (string key in oldData.Keys) {
			
			if (!newData.ContainsKey(key))
			{
				removeList.Add(key);
			}
	
		}

		foreach (string key in removeList) {

			oldData.Remove(key);
	
		}

		removeList.Clear ();
	}

	/// <summary>
	/// For each outer key, a shared key merges the inner tables by append, and a new key takes the
	/// new inner table as it is.
	/// </summary>
	private void dicHashtableVersionAppend (Dictionary<string,Hashtable> oldData, Dictionary<string,Hashtable> newData)
	{
		foreach (string key in newData.Keys) {
		
			if (oldData.ContainsKey (key)) {
				hashtableVersionAppend (oldData [key], newData [key]);

			} else {
				oldData [key] = newData [key];
			}
		}
	}

	/// <summary>
	/// First appends, so every key from newData is present. Then outer keys absent from newData are
	/// removed, and shared ones get an inner update. Example: old {a:{x}, b:{y}} and new {a:{z}} go
	/// through append to {a:{x,z}, b:{y}}, then end as {a:{z}}.
	/// </summary>
	private void dicHashtableVersionUpdata (Dictionary<string,Hashtable> oldData, Dictionary<string,Hashtable> newData)
	{
		dicHashtableVersionAppend (oldData, newData);

		List<string> removeList = new List<string> ();

		foreach (string key in oldData.Keys) {

			if (!newData.ContainsKey (key)) {
							removeList.Add (key);
			} else {
				hashtableVersionUpdate (oldData [key], newData [key]);
			}
		}

		foreach (string j in removeList) {

			oldData.Remove(j);
		}
	}
	#endregion version control


}
