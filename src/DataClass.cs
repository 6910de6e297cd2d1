/*
 * Makes one shared instance on the first read of Instance, holding the user's data.
 */
using UnityEngine;

public class DataClass
{
	static DataClass instance;

	static public DataClass Instance {
		get {
			if (instance == null)
				instance = new DataClass ();
			return instance;
		}
	}

	public UserData userData = new UserData ();
}
