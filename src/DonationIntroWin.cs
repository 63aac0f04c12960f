/*
 * Popup that lists the guild donation tiers as one line each in desc_label. It opens and closes
 * with the same forward and reverse position and scale tweens as the other guild intro popups, and
 * InitialData builds the text.
 */
using UnityEngine;
using System.Collections;
public class DonationIntroWin : MonoBehaviour
{
	public TweenPosition tween_position;
	public TweenScale tween_scale;
	public UILabel title_label;
	public UILabel desc_label;

	public bool open_win;
	
	void Awake()
	{
		if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			this.transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			this.transform.localScale = CommonData.ipadscale;
		}
	}
	
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}

	public static GameObject OpenWindow()
	{	
		GameObject prefab = U3dCmn.GetObjFromPrefab("Guild/DonationIntroWin");
		if(prefab != null)
		{
			prefab.GetComponent<DonationIntroWin>().tween_position.Play(true);
			prefab.GetComponent<DonationIntroWin>().tween_scale.Play(true);
		}
		
		return prefab;
	}
	
	private void DismissPanel()
	{
		tween_position.Play(false);
		tween_scale.Play(false);
	}

	void DestroyWin()
	{
		open_win = !open_win; 
		if(!open_win)
			Destroy(this.gameObject);
	}

	public void InitialData()
	{
		string donate_title = U3dCmn.GetWarnErrTipFromMB(202);
		string desc_content = U3dCmn.GetWarnErrTipFromMB(202);
		// Keys are copied and sorted so tiers appear in key order; the number shown is the loop
		// position i + 1, not the key itself.
		ArrayList keys = new ArrayList(CommonMB.GuildDonationInfo_Map.Keys);
		keys.Sort();
		string intro_content = string.Empty;
		for(int i = 0, iMax = CommonMB.GuildDonationInfo_Map.Count; i < iMax; i++)
		{
			GuildDonationInfo info = (GuildDonationInfo)CommonMB.GuildDonationInfo_Map[keys[i]];

			uint rewardNum = 0;
			// Only a RewardItem with exactly two '*'-separated parts yields a reward count, taken
			// from the second part; for example, a value ending in "*5" gives 5 and uses template
			// 203, while any other shape uses template 202.
			string[] rewardList = info.RewardItem.Split('*');
			if(rewardList.Length == 2)
			{
				// uint.Parse throws if the second part is not a non-negative integer.
				rewardNum = uint.Parse(rewardList[1]);
			}
			if(rewardNum > 0)
			{
				intro_content += string.Format(U3dCmn.GetWarnErrTipFromMB(203), i + 1, info.DevAdd, rewardNum);
				intro_content += "\n";
			}
			else
			{
				intro_content += string.Format(U3dCmn.GetWarnErrTipFromMB(202), i + 1, info.DevAdd);
				intro_content += "\n";
			}
		}
		desc_label.text = intro_content;
	}
	
}
