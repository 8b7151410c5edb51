/*
 * Through the static instance set in Awake, ShowMenu activates menuObj's whole tree and enters
 * GAMEMENU state.
 */
using UnityEngine;

public class MenuLineFire : MonoBehaviour
{
	public static MenuLineFire menuLineFireScript;

	public GameObject menuObj;

	void Awake ()
	{
		menuLineFireScript = this;
	}

	public void ShowMenu ()
	{
		menuObj.SetActiveRecursively(true);
		GameData.gameState = GameState.GAMEMENU;
	}
}
