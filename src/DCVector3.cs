/*
 * Plain serializable float triple mirroring Vector3; Val builds a new Vector3 on get and copies
 * the components on set.
 */
using UnityEngine;

[System.Serializable]
public struct DCVector3
{
	public float x;
	public float y;
	public float z;

	public DCVector3(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public DCVector3(Vector3 v)
	{
		this.x = v.x;
		this.y = v.y;
		this.z = v.z;
	}

	public Vector3 Val {
		set {
			x = value.x;
			y = value.y;
			z = value.z;
		}
		 get {
			return new Vector3(x, y, z);
		}
	}
}
