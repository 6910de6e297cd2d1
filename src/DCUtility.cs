/*
 * Deep-copies an object by serializing it into a memory stream, rewinding to the start and
 * deserializing a separate object graph of type T.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public static class DCUtility
{
	public static T DeepCopy<T> (T obj)
	{
		using (MemoryStream stream = new MemoryStream ()) {
			BinaryFormatter bFormatter = new BinaryFormatter ();
			bFormatter.Serialize (stream, obj);
			stream.Position = 0;
			return (T)bFormatter.Deserialize (stream);
		}
	}
}
