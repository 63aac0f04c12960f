// Stand-in for tk2d (2D Toolkit): sprites named in a sprite collection, and animated sprites that play a clip once.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	// The sprite collection is not here: each name gets the next id the first time it is asked for.
	static readonly List<string> names = new List<string>();

	public int spriteId = -1;
	public Color color = Color.white;

	public int GetSpriteIdByName(string name)
	{
		lock (names)
		{
			int id = names.IndexOf(name);
			if (id < 0) { id = names.Count; names.Add(name); }
			return id;
		}
	}

	internal string SpriteName
	{
		get { lock (names) return spriteId >= 0 && spriteId < names.Count ? names[spriteId] : ""; }
	}

	public override string ToString() { return GetType().Name + " sprite=\"" + SpriteName + "\""; }
}

/// <summary>Plays a clip once, a frame at a time at the clip's fps, then calls animationCompleteDelegate.</summary>
public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	public AnimationCompleteDelegate animationCompleteDelegate;

	public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);

	/// <summary>Called for a frame that carries an event; the clips here are blank, so no frame carries one.</summary>
	public AnimationEventDelegate animationEventDelegate;

	// The animation library is not here: a clip is made, with blank frames, the first time its name is played.
	readonly List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip> { new tk2dSpriteAnimationClip("") };
	int clipId;
	bool playing;
	float time;

	/// <summary>Plays the default clip.</summary>
	public void Play()
	{
		Play(clips[clipId].name);
	}

	public void Play(string name)
	{
		clipId = clips.FindIndex(c => c.name == name);
		if (clipId < 0) { clipId = clips.Count; clips.Add(new tk2dSpriteAnimationClip(name)); }
		playing = true;
		time = 0f;
	}

	public void Stop()
	{
		playing = false;
	}

	void Update()
	{
		if (!playing) return;
		tk2dSpriteAnimationClip clip = clips[clipId];
		time += Time.deltaTime;
		if (time * clip.fps < clip.frames.Length) return;
		playing = false;
		if (animationCompleteDelegate != null) animationCompleteDelegate(this, clipId);
	}

	public override string ToString() { return "tk2dAnimatedSprite clip=\"" + clips[clipId].name + "\"" + (playing ? " playing" : ""); }
}

public class tk2dSpriteAnimationClip
{
	internal readonly string name;
	internal readonly float fps = 30f;
	internal readonly tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[8];

	internal tk2dSpriteAnimationClip(string name)
	{
		this.name = name;
		for (int i = 0; i < frames.Length; i++) frames[i] = new tk2dSpriteAnimationFrame();
	}
}

public class tk2dSpriteAnimationFrame
{
	public string eventInfo = "";
}

namespace tk2dRuntime
{
	public class tk2dSpriteCollectionData : MonoBehaviour
	{
	}
}
