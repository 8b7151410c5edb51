/*
 * Remembers the GUITexture's pixelInset on Awake or JoystickAdjust, so ResetJoystick can restore
 * it.
 */
using UnityEngine;

public class Joystick : MonoBehaviour
{
	private GUITexture gui;
	private Rect defaultRect;

	void Awake ()
	{
		gui = GetComponent<GUITexture>();
		defaultRect = gui.pixelInset;
	}

	public void JoystickAdjust ()
	{
		defaultRect = gui.pixelInset;
	}

	public void ResetJoystick ()
	{
		gui.pixelInset = defaultRect;
	}
}
