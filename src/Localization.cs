/*
 * Keeps the current language in one shared field, starting as "english".
 */
using UnityEngine;

public class Localization
{
	static public string language = "english";
}
