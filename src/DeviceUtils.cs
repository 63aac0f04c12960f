using UnityEngine;

/// <summary>
/// Layout help for phones wider than 3:2.
/// </summary>
public static class DeviceUtils
{
	/// <summary>
	/// How far each side of the screen lies beyond the 480-wide 3:2 layout, in UI units (the root is
	/// 320 high): 44 on a 16:9 screen, as the iPhone 5 layouts shift by.
	/// </summary>
	public static float offset
	{
		get { return (320f * Screen.width / Screen.height - 480f) / 2f; }
	}
}
