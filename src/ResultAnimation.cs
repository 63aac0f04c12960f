/*
 * Plays a named animation on the sprite. After one second it fades the alpha from 1 to 0 in
 * 0.03-second steps, then deactivates the object. Calling Play again stops the running fade first.
 */
using UnityEngine;
using System.Collections;

public class ResultAnimation : MonoBehaviour
{
	/// <summary>
	/// 主体动画
	/// </summary>
	public tk2dAnimatedSprite main;

	// Use this for initialization
	void Start ()
	{
		
	}

	public void Play(string name)
	{
		if (null != main)
		{
			gameObject.SetActive(true);
			main.Play(name);
			main.color = Color.white;
			Begin();
		}
	}

	/// <summary>
	/// 开始
	/// </summary>
	void Begin()
	{
		StopCoroutine("L1Cooldown");
		StartCoroutine("L1Cooldown");
	}
	
	IEnumerator L1Cooldown()
	{
		yield return new WaitForSeconds(1.0f);
		float curTime = 1.0f;
		while (curTime > 0.0f)
		{
			curTime -= 0.03f;
			// The alpha follows curTime. After the first step it is 0.97. Lerp clamps once curTime
			// drops below zero, so the last step gives 0.
			float a = Mathf.Lerp(1.0f, 0.0f, 1.0f - curTime);
			main.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Max(0.0f, a));
			yield return new WaitForSeconds(0.03f);
		}
		gameObject.SetActive(false);
	}
}
