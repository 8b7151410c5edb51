// Stand-in for FingerGestures, a paid Unity gesture asset: one in the scene turns the frame's Input touches into finger move begin / move / end events.
using System.Collections.Generic;
using UnityEngine;

public class DragGesture
{
	public Vector2 Position, DeltaMove;
	public int fingerIndex;
}

public class FingerGestures : MonoBehaviour
{
	public delegate void FingerMoveEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void DragEventHandler(DragGesture gesture);
	public static event FingerMoveEventHandler OnFingerMoveBegin;
	public static event DragEventHandler OnFingerMove;
	public static event FingerMoveEventHandler OnFingerMoveEnd;

	List<int> moving = new List<int>();

	// A finger's first Moved begins its move (where it was), every Moved moves it, Ended or Canceled ends it.
	void Update() {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch t = Input.GetTouch(i);
			if (t.phase == TouchPhase.Moved) {
				if (!moving.Contains(t.fingerId)) {
					moving.Add(t.fingerId);
					OnFingerMoveBegin?.Invoke(t.fingerId, t.position - t.deltaPosition);
				}
				OnFingerMove?.Invoke(new DragGesture { Position = t.position, DeltaMove = t.deltaPosition, fingerIndex = t.fingerId });
			} else if ((t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) && moving.Remove(t.fingerId))
				OnFingerMoveEnd?.Invoke(t.fingerId, t.position);
		}
	}

	internal override Component Copy() { var f = (FingerGestures)base.Copy(); f.moving = new List<int>(); return f; }
}
