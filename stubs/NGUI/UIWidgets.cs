// Stand-in for NGUI: the widgets (label, sprite, image button, sprite animation, panel, root, camera); they keep the state the game sets.
using System.Globalization;
using UnityEngine;

/// <summary>Base of the visible widgets: colour and depth. Its size (for NGUIMath bounds) is one unit unless a widget knows better.</summary>
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	// Size in local units, centred on the widget's transform.
	internal virtual Vector2 LocalSize { get { return new Vector2(1f, 1f); } }

	internal static string Quote(string s)
	{
		return "\"" + (s ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";
	}

	// " color=(r,g,b,a)" when the colour is not plain white, so `show` tells tinted text apart.
	internal string ColorNote()
	{
		if (color.r == 1f && color.g == 1f && color.b == 1f && color.a == 1f) return "";
		return string.Format(CultureInfo.InvariantCulture, " color=({0:0.##},{1:0.##},{2:0.##},{3:0.##})", color.r, color.g, color.b, color.a);
	}
}

public class UILabel : UIWidget
{
	public string text = "";

	// No font here: a character is taken as half a line high wide, a line as one unit high
	// (the label's localScale is its font size, as in NGUI).
	internal override Vector2 LocalSize
	{
		get
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines) if (l.Length > longest) longest = l.Length;
			return new Vector2(longest * 0.5f, lines.Length);
		}
	}

	public override string ToString() { return "UILabel text=" + Quote(text) + ColorNote(); }
}

public class UISprite : UIWidget
{
	public string spriteName = "";

	public float alpha
	{
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}

	// The atlas (and so the sprite's pixel size) is not here: only the position snaps to whole pixels.
	public void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3((float)System.Math.Round(p.x), (float)System.Math.Round(p.y), p.z);
	}

	public override string ToString() { return GetType().Name + " sprite=" + Quote(spriteName) + ColorNote(); }
}

public class UISlicedSprite : UISprite
{
}

/// <summary>A button whose look is the sprite `target` (by default the first UISprite on or under it).</summary>
public class UIImageButton : MonoBehaviour
{
	UISprite mTarget;

	/// <summary>The sprite an enabled button shows; set by the prefab, blank on a placeholder.</summary>
	public string normalSprite = "";

	public UISprite target
	{
		get { if (mTarget == null) mTarget = GetComponentInChildren<UISprite>(true); return mTarget; }
		set { mTarget = value; }
	}

	public override string ToString() { return "UIImageButton sprite=" + UIWidget.Quote(mTarget != null ? mTarget.spriteName : ""); }
}

/// <summary>Plays a clip (the sprites named by a prefix) once at framesPerSecond, then calls animationCompleteDelegate.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	public delegate void CompleteDelegate(UISpriteAnimation anim);

	// The atlas (and so the clip's sprite list) is not here: every clip counts this many frames.
	const int FrameCount = 8;

	public int framesPerSecond = 30;
	public CompleteDelegate animationCompleteDelegate;

	string mClip = "";
	bool mPlaying;
	float mTime;

	public void Play(string name)
	{
		mClip = name ?? "";
		mPlaying = true;
		mTime = 0f;
	}

	public void Stop()
	{
		mPlaying = false;
	}

	void Update()
	{
		if (!mPlaying || framesPerSecond <= 0) return;
		mTime += Time.deltaTime;
		if (mTime * framesPerSecond < FrameCount) return;
		mPlaying = false;
		if (animationCompleteDelegate != null) animationCompleteDelegate(this);
	}

	public override string ToString() { return "UISpriteAnimation clip=" + UIWidget.Quote(mClip) + (mPlaying ? " playing" : ""); }
}

public class UIPanel : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 320;

	public override string ToString() { return "UIRoot manualHeight=" + manualHeight; }
}

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { BasedOnDelta }

	/// <summary>The touch being handled; the game sets how its click is told apart from a drag.</summary>
	public class MouseOrTouch
	{
		public ClickNotification clickNotification;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();
}
