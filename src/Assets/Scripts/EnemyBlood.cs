/*
 * Shows an enemy's health bar and a kill message for two seconds each: the show methods set the
 * widget, turn it on and note Time.time, and Update turns each off once its time has passed. Awake
 * publishes the instance statically.
 */
using UnityEngine;

public class EnemyBlood : MonoBehaviour
{
	public static EnemyBlood enemyBloodScript;

	public UISlider bloodSlider;
	public UILabel msgLabel;

	private float showTime = 2f;
	private float bloodTime;
	private float msgTime;

	void Awake ()
	{
		enemyBloodScript = this;
	}

	void Update ()
	{
		if (bloodSlider.gameObject.active && Time.time - bloodTime > showTime)
		{
			bloodSlider.gameObject.SetActive(false);
		}
		if (msgLabel.gameObject.active && Time.time - msgTime > showTime)
		{
			msgLabel.gameObject.SetActive(false);
		}
	}

	public void showEnemyBlood (float blood)
	{
		bloodSlider.sliderValue = blood;
		bloodSlider.gameObject.SetActive(true);
		bloodTime = Time.time;
	}

	public void showKillEnemyMsg (string msg)
	{
		msgLabel.text = msg;
		msgLabel.gameObject.SetActive(true);
		msgTime = Time.time;
	}
}
