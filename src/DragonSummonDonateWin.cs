/*
 * Window for donating one resource type toward the summon goal held in
 * DragonSummonManager.Instance.status. OpenWindow places it at the next depth and calls
 * InitialData, which shows the goal progress and the player's stocks and resets the choice to
 * iron. The slider and the input field are kept in step. Each rounds the amount down to a multiple
 * of CommonMB.DragonMedalResRate, caps it by res_max and shows the medals earned. DonateResource
 * then sends donate_num.
 */
using UnityEngine;

public class DragonSummonDonateWin : MonoBehaviour {
	public UISlider res_progress_slider;
	public UILabel res_progress_label;
	public UICheckbox iron_check;
	public UILabel iron_label;
	public UICheckbox oil_check;
	public UILabel oil_label;
	public UICheckbox silicon_check;
	public UILabel silicon_label;
	public UICheckbox gold_check;
	public UILabel gold_label;
	public UISlider res_donate_slider;
	public UIInput res_donate_input;
	public UILabel medal_label;

	public CMNCMD.RESOURCE_TYPE donate_res_type;
	/// <summary>
	/// Largest amount allowed: the smaller of the player's stock of the chosen resource and what is
	/// still needed to reach nMaxResNum7.
	/// </summary>
	public uint res_max;
	/// <summary>
	/// This is the amount DonateResource sends, updated by the slider and input handlers.
	/// </summary>
	public uint donate_num;

	// Use this for initialization
	void Awake () 
	{
		if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() ==CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}
	
	void Start () 
	{
	
	}
	
	void Update () 
	{

	}
	
	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("DragonSummon/DragonSummonDonateWin");
		if(null != obj)
		{
			obj.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
			obj.GetComponent<DragonSummonDonateWin>().InitialData();
		}
		return obj;
	}
	
	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}	

	public void InitialData()
	{
		float progress = 0;
		if(DragonSummonManager.Instance.status.nMaxResNum7>0)
			progress = (float)DragonSummonManager.Instance.status.nCurResNum8/(float)DragonSummonManager.Instance.status.nMaxResNum7;
		res_progress_slider.sliderValue = progress;
		res_progress_label.text = U3dCmn.GetNumStr(DragonSummonManager.Instance.status.nCurResNum8)+"/"+U3dCmn.GetNumStr(DragonSummonManager.Instance.status.nMaxResNum7);
		
		iron_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Iron);
		oil_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Oil);
		silicon_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Silicon);
		gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);

		donate_res_type = CMNCMD.RESOURCE_TYPE.IRON;
		res_donate_slider.sliderValue = 0;
		res_donate_input.text = "0";
		medal_label.text = "0";
		donate_num = 0;
		RefreshMaxRes();
	}

	public void SelectResource()
	{
		// The first checked box wins, in the order iron, oil, silicon, gold. If none is checked,
		// the previous type is kept.
		if(iron_check.isChecked)
		{
			donate_res_type = CMNCMD.RESOURCE_TYPE.IRON;
		}
		else if(oil_check.isChecked)
		{
			donate_res_type = CMNCMD.RESOURCE_TYPE.OIL;
		}
		else if(silicon_check.isChecked)
		{
			donate_res_type = CMNCMD.RESOURCE_TYPE.SILICON;
		}
		else if(gold_check.isChecked)
		{
			donate_res_type = CMNCMD.RESOURCE_TYPE.GOLD;
		}
		// Switching type clears the amount, because the new type has its own stock limit.
		res_donate_slider.sliderValue = 0;
		res_donate_input.text = "0";
		medal_label.text = "0";
		donate_num = 0;
		RefreshMaxRes();
	}

	public void RefreshMaxRes()
	{
		uint own_max = 0;
		if(donate_res_type == CMNCMD.RESOURCE_TYPE.IRON)
		{
			own_max = CommonData.player_online_info.Iron;
		}
		else if(donate_res_type == CMNCMD.RESOURCE_TYPE.OIL)
		{
			own_max = CommonData.player_online_info.Oil;
		}
		else if(donate_res_type == CMNCMD.RESOURCE_TYPE.SILICON)
		{
			own_max = CommonData.player_online_info.Silicon;
		}
		else if(donate_res_type == CMNCMD.RESOURCE_TYPE.GOLD)
		{
			own_max = CommonData.player_online_info.Gold;
		}

		uint need_max = 0;
		// Checked first because the fields are unsigned: a current total at or above the goal
		// would wrap around instead of giving zero.
		if(DragonSummonManager.Instance.status.nMaxResNum7>DragonSummonManager.Instance.status.nCurResNum8)
		{
			need_max = DragonSummonManager.Instance.status.nMaxResNum7 - DragonSummonManager.Instance.status.nCurResNum8;
		}

		res_max = (own_max>need_max)?need_max:own_max;
	}

	void DonateSliderChange()
	{
		// The slider fraction times res_max is truncated, then rounded down to whole medals. With
		// res_max 2500, slider 0.5 and a rate of 100, 1250 becomes 1200 and 12 medals.
		uint temp = (uint)(res_donate_slider.sliderValue*res_max);
		//满足兑换勋章要求的资源数
		temp = temp/CommonMB.DragonMedalResRate*CommonMB.DragonMedalResRate;

		res_donate_input.text = U3dCmn.GetNumStr(temp);

		uint medal = temp/CommonMB.DragonMedalResRate;
		medal_label.text = medal.ToString();
		donate_num = temp;
	}

	void DonateInPutChange()
	{
		// Text that is not numeric resets the input, slider, medals and amount to zero.
		if(!U3dCmn.IsNumeric(res_donate_input.text))
		{
			res_donate_input.text = "0";
			res_donate_slider.sliderValue = 0;
			medal_label.text = "0";
			donate_num = 0;
		}
		else
		{
			uint temp = uint.Parse(res_donate_input.text);
			//满足兑换勋章要求的资源数
			temp = temp/CommonMB.DragonMedalResRate*CommonMB.DragonMedalResRate;
			// The cap is applied after rounding, so the result can be res_max itself even when
			// res_max is not a multiple of the rate.
			if(temp>res_max)
			{
				temp = res_max;
			}
			float percent = (float)temp/(float)res_max;
			res_donate_slider.sliderValue = percent;
			res_donate_input.text = U3dCmn.GetNumStr(temp);
			//勋章数量
			uint medal = temp/CommonMB.DragonMedalResRate;
			medal_label.text = medal.ToString();
			donate_num = temp;
		}
	}

	public void DonateResource()
	{
		// Zero means no amount was chosen, so tip 465 is shown and nothing is sent.
		if(donate_num<=0)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(465));
			return;
		}
		DragonSummonManager.Instance.DonateResource((uint)donate_res_type,donate_num);
	}
}
