using System;
using UnityEngine;

public static class DeviceInfo {

	/// <summary>
	/// A screen diagonal of 7 inches or more counts as a tablet. Unity reports a dpi of 0 when it is
	/// unknown, and such a device counts as a phone.
	/// </summary>
	public static bool IsTablet {
		get {
			float dpi = Screen.dpi;
			if (dpi <= 0f) return false;
			double w = Screen.width / dpi;
			double h = Screen.height / dpi;
			return Math.Sqrt(w * w + h * h) >= 7.0;
		}
	}
}
