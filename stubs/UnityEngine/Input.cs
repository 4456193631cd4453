// Stand-in for Unity's Input (buttons, keys, axes and mouse set by the host): not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		// Buttons and keys share one table; names are matched without regard to case.
		static readonly HashSet<string> held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		static readonly HashSet<string> down = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		static readonly HashSet<string> once = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
		static Vector3 mouse;

		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
		public static Vector3 mousePosition { get { return mouse; } }

		// Held on or off; turning it on makes it "down" for this frame.
		public static void SetButton(string name, bool on)
		{
			if (on)
			{
				if (held.Add(name)) down.Add(name);
				once.Remove(name);
			}
			else
			{
				held.Remove(name);
				once.Remove(name);
			}
		}

		// Down and held for the next frame only.
		public static void Press(string name)
		{
			down.Add(name);
			if (held.Add(name)) once.Add(name);
		}

		public static void SetAxis(string name, float value) { axes[name] = value; }

		// y counts up from the bottom of the screen, as Unity's mouse does.
		public static void SetMouse(float x, float y) { mouse = new Vector3(x, y, 0f); }

		public static void EndFrame()
		{
			down.Clear();
			foreach (string name in once) held.Remove(name);
			once.Clear();
		}

		public static void Reset()
		{
			held.Clear();
			down.Clear();
			once.Clear();
			axes.Clear();
			mouse = Vector3.zero;
		}
	}
}
