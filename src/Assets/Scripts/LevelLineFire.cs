/*
 * Keeps the last-awoken instance in a static field so callers can show or hide levelObj's whole
 * tree.
 */
using UnityEngine;

public class LevelLineFire : MonoBehaviour
{
	public static LevelLineFire levelLineFireScript;
	public static int curSelectLevel = 1;

	public GameObject levelObj;

	void Awake ()
	{
		levelLineFireScript = this;
	}

	public void ShowLevelLineFire (bool bShow)
	{
		levelObj.SetActiveRecursively(bShow);
	}
}
