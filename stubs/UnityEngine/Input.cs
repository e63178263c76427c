// Stand-in for the Unity engine (UnityEngine): input, time, screen and cursor. The host presses,
// moves and releases one finger; as on a phone, that touch also moves and presses mouse button 0.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static bool down;
		static bool wasDown;
		static Vector2 position;
		static Vector2 lastPosition;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		internal static void Clear()
		{
			down = wasDown = false;
			position = lastPosition = new Vector2();
			keys.Clear();
		}

		/// <summary>Takes the host's pointer for the frame that begins.</summary>
		internal static void Latch(bool pointerDown, Vector2 pointerPosition)
		{
			wasDown = down;
			lastPosition = position;
			down = pointerDown;
			position = pointerPosition;
		}

		public static Vector3 mousePosition { get { return position; } }
		public static Vector3 acceleration { get { return Host.acceleration; } }

		public static bool GetMouseButton(int button) { return button == 0 && down; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down && !wasDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !down && wasDown; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		/// <summary>One while the finger is down, and on the frame it lifts.</summary>
		public static int touchCount { get { return down || wasDown ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) {
				throw new ArgumentException("Index out of bounds.");
			}
			Touch touch = new Touch();
			touch.position = position;
			if (down && !wasDown) {
				touch.phase = TouchPhase.Began;
			} else if (!down) {
				touch.phase = TouchPhase.Ended;
			} else {
				touch.phase = position.x != lastPosition.x || position.y != lastPosition.y ? TouchPhase.Moved : TouchPhase.Stationary;
			}
			return touch;
		}
	}

	public static class Time
	{
		/// <summary>The last frame's length, scaled by timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}
}
