/*
 * Names the choices for how an incoming file body is reconciled with a stored one.
 */
using UnityEngine;

public enum DCFileVersionControlType
{
	DCDefault,
	noControl,
	overwrite,
	append,
	update
}
