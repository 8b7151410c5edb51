// Stand-in for the Unity engine (UnityEngine): touch input; the host adds the touches of the next frame (Input.AddTouch).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public int fingerId;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static List<Touch> next = new List<Touch>(), cur = new List<Touch>();
		public static int touchCount => cur.Count;
		public static Touch GetTouch(int index) => cur[index];
		public static void AddTouch(Touch t) => next.Add(t);
	}
}
