/*
 * Shows a reward text and slides it in. With auto_close set, a countdown slides it back out after
 * 1.5 seconds.
 */
using System.Collections;
using UnityEngine;

public class RewardPromptWin : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void ShowRewardWin(string reward_str, bool auto_close)
	{
		this.pop_text.text = reward_str;
		this.position_tween.Play(true);
		if (auto_close)
		{
			// Restarting the coroutine means only the latest call's timer closes the popup.
			base.StopCoroutine("CloseCountdown");
			base.StartCoroutine("CloseCountdown");
		}
	}

	private IEnumerator CloseCountdown()
	{
		yield return new WaitForSeconds(1.5f);
		this.position_tween.Play(false);
		yield break;
	}

	public TweenPosition position_tween;

	public UILabel pop_text;
}
