/*
 * Declares state for a shake effect: a saved projection matrix, two flags, a speed, a range and a
 * start time.
 */
using UnityEngine;

public class Shake : MonoBehaviour
{
	private Matrix4x4 originalProjection;
    //抖动
	private bool bShake = false;
	Vector3 position;

    private float speed = 1f;
    private Vector3 range = new Vector3(1, 0.5f, 0);
	private float beginShakeTime = 0;
	//反抖动
	private bool bReset  = false;
}
