/*
 * Each Update consumes the reload, jump and sight button flags, switches the field of view, and
 * sets the height to the starting ground height plus a jump arc minus any squat. Damage lowers the
 * static lifeValue and ends the game at zero.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public static bool bGameOver;
	public static bool bSight;
	public static bool bPressedReloadBtn;
	public static bool bPressedJumpBtn;
	public static bool bPressedSightBtn;
	public static float lifeValue = 100;

	public bool bSquat;

	private float squatHeight = 0.8f;
	private float jumpHeight = 1f;
	private float jumpTime = 0.6f;
	/// <summary>
	/// Below zero while on the ground; during a jump it holds the Time.time the jump began.
	/// </summary>
	private float beginJumpTime = -1;
	private float groundY;
	private float normalFov;

	void Start ()
	{
		groundY = transform.position.y;
		normalFov = Camera.mainCamera.fov;
	}

	void Update ()
	{
		if (bPressedReloadBtn)
		{
			bPressedReloadBtn = false;
			Reload();
		}
		if (bPressedJumpBtn)
		{
			bPressedJumpBtn = false;
			if (beginJumpTime < 0)
			{
				beginJumpTime = Time.time;
			}
		}
		if (bPressedSightBtn)
		{
			bPressedSightBtn = false;
			bSight = !bSight;
		}
		Camera.mainCamera.fov = bSight ? GameData.fov : normalFov;

		//蹲下和跳起的高度
		float jumpY = 0;
		if (beginJumpTime >= 0)
		{
			float t = (Time.time - beginJumpTime) / jumpTime;
			if (t >= 1)
			{
				beginJumpTime = -1;
			}
			else
			{
				// Half a sine over jumpTime: 0.3 s into the 0.6 s jump, t = 0.5 and jumpY = 1 *
				// sin(π/2) = 1, the peak; at t = 1 it is back to 0.
				jumpY = jumpHeight * Mathf.Sin(t * Mathf.PI);
			}
		}
		Vector3 pos = transform.position;
		pos.y = groundY + jumpY - (bSquat ? squatHeight : 0);
		transform.position = pos;
	}

	void Reload ()
	{
		int gun = GameData.curSelectedGun;
		// With spare clips left, the magazine becomes a full clip and one clip is spent; with
		// none, only a dry-fire sound plays.
		if (GameData.gunsBulletsClip[gun] > 0)
		{
			GameData.gunBullets[gun] = GameData.gunsBulletsPerClip[gun];
			GameData.saveGunBulletsClip(gun, GameData.gunsBulletsClip[gun] - 1);
			GameSniper.gameSniperScript.weapons[gun].SendMessage("ClipSound", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			GameSoundController.gameSoundControllerScript.dryFire();
		}
		PlayLineFire.playLineFireScript.updatePlayData();
	}

	public void DoHide ()
	{
		bSquat = true;
	}

	public void DoNoHide ()
	{
		bSquat = false;
	}

	public void ApplyDamage (float damage)
	{
		if (bGameOver)
		{
			return;
		}
		lifeValue -= damage;
		if (lifeValue <= 0)
		{
			lifeValue = 0;
			bGameOver = true;
			OverLineFire.overLineFireScript.showGameOver(false);
		}
		PlayLineFire.playLineFireScript.updatePlayData();
	}
}
