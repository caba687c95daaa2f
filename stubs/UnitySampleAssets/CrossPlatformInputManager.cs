// Stand-in for Unity's sample CrossPlatformInput: the on-screen stick and buttons set the axes and
// buttons that the scripts read.
using System.Collections.Generic;
using UnityEngine;

namespace UnitySampleAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> held = new HashSet<string>();
		static Dictionary<string, int> releaseFrames = new Dictionary<string, int>();

		public static float GetAxisRaw(string _name)
		{
			return axes.ContainsKey(_name) ? axes[_name] : 0f;
		}

		public static bool GetButton(string _name)
		{
			return held.Contains(_name);
		}

		// True in the one frame after the release.
		public static bool GetButtonUp(string _name)
		{
			return releaseFrames.ContainsKey(_name) && releaseFrames[_name] == Time.frameCount;
		}

		public static void SetAxis(string _name, float _value)
		{
			axes[_name] = _value;
		}

		public static void SetButtonDown(string _name)
		{
			held.Add(_name);
		}

		public static void SetButtonUp(string _name)
		{
			held.Remove(_name);
			releaseFrames[_name] = Time.frameCount + 1;
		}
	}
}
