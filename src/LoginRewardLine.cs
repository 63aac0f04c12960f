/*
 * Fills one reward row from a day number and a claim state, and forwards a claim request for that
 * day to QuestManager.
 */
using GAMECMD;
using UnityEngine;
public class LoginRewardLine : MonoBehaviour
{
	public UILabel vip_label;

	public UILabel day_label;

	public UIImageButton claim_btn;

	public uint reward_index;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void InitialData(uint vip, uint day, uint claim)
	{
		// The day is kept as the reward index that ClaimReward sends.
		this.reward_index = day;
		this.vip_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(212), vip);
		this.day_label.text = day + "days";
		// State 0 hides the button, 1 shows it clickable, and 2 shows it with its collider off and
		// the disabled sprite; any other value leaves the button as it was.
		if (claim == 0u)
		{
			this.claim_btn.gameObject.SetActive(false);
		}
		else if (claim == 1u)
		{
			this.claim_btn.gameObject.SetActive(true);
			this.claim_btn.GetComponent<Collider>().enabled = true;
		}
		else
		{
			if (claim != 2u)
			{
				return;
			}
			this.claim_btn.gameObject.SetActive(true);
			this.claim_btn.GetComponent<Collider>().enabled = false;
			// Only the target sprite is swapped, and no path here restores it, so state 1 depends
			// on the prefab's default sprite.
			this.claim_btn.target.spriteName = "button_disable";
		}
	}

	public void ClaimReward()
	{
		QuestManager.Instance.ClaimContinuesLoginReward(this.reward_index);
	}
}
