/*
 * Drives one box in the lottery grid through a fixed animation cycle. MoveCenter tweens the box to
 * the centre over 0.8 s. When it arrives, MoveCenterFinish swaps in the closed-box sprite for the
 * draw type and plays the same tween backward. AnimFinish then enables can_draw and shows the
 * window's prompt. StartDraw forwards a click to DrawInfoWin, but only once can_draw is set.
 */
using UnityEngine;

public class DrawItem : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitialData(GAMECMD.LotteryUnit lottery_unit) {
		can_draw = false;
		bg.spriteName = U3dCmn.GetIconNameFromLotteryUnit(lottery_unit);
	}

	public void MoveCenter(Vector3 newposition, CMNCMD.DrawType draw_type) {
		start_btn.gameObject.SetActive(false);
		now_type = draw_type;
		float length = 0.8f;
		anim = TweenPosition.Begin(gameObject, length, newposition);
		if(anim != null) {
			anim.method = UITweener.Method.EaseInOut;
			anim.eventReceiver = gameObject;
			// The tween calls the named method on this object when it finishes.
			anim.callWhenFinished = "MoveCenterFinish";
			anim.Play(true);
		}
	}

	public void MoveCenterFinish() {
		if (now_type == CMNCMD.DrawType.NORMAL_DRAW) {
			bg.spriteName = "draw_box1";
		} else if (now_type == CMNCMD.DrawType.HIGH_DRAW) {
			bg.spriteName = "draw_box2";
		}
		// The same tween is reused in reverse, with a different callback, to send the box back to
		// its grid slot.
		anim.callWhenFinished = "AnimFinish";
		anim.Play(false);
	}

	public void AnimFinish() {
		can_draw = true;
		draw_info_win.font_prompt.SetActive(true);
	}

	public void StartDraw() {
		// Clicks before the return animation ends, or after a draw, are ignored.
		if (can_draw) {
			if (now_type == CMNCMD.DrawType.NORMAL_DRAW) {
				draw_info_win.FreeDraw(gameObject);
			} else if (now_type == CMNCMD.DrawType.HIGH_DRAW) {
				draw_info_win.SpendDraw(gameObject);
			}
		}
	}


	public DrawInfoWin draw_info_win;
	public UIImageButton start_btn;
	public UISprite bg;
	TweenPosition anim;
	CMNCMD.DrawType now_type;
	public bool can_draw;
}
