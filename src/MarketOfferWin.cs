/*
 * Runs the panel where the player posts a market offer: choose an offered and a wanted resource
 * type, then set both amounts with a slider or text input. Amounts are rounded down to multiples
 * of 1000. The offered amount is capped by the player's stock and by market capacity times the
 * caravans left, and the wanted amount is held inside a band derived from the offered amount and
 * the MarketConfig benefit ratios. Awake must run before InitialData, because the limits use
 * now_info. ReqMakeOffer checks the inputs and sends them through MarketManager.AddResourceDeal.
 */
using UnityEngine; using System.Collections;
using CMNCMD;


public class MarketOfferWin : MonoBehaviour {

	#region Variable

	public UILabel iron_label;
	public UILabel oil_label;
	public UILabel silicon_label;
	public UILabel gold_label;
	
	public UISlider offering_res_slider;
	public UIInput offering_res_input;
	
	public UISlider lookingfor_res_slider;
	public UIInput lookingfor_res_input;
	
	public UILabel benefit_label;
	public UILabel caravan_label;
	public UILabel capacity_label;
	
	public RESOURCE_TYPE offering_res_type;
	public UILabel offering_res_label;
	public GameObject offering_obj;
	
	public RESOURCE_TYPE lookingfor_res_type;
	public UILabel lookingfor_res_label;
	public GameObject lookingfor_obj;
	
	uint from_res_num = 0;
	uint to_res_num = 0;
	
	uint offering_max_num = 0;
	
	uint lookingfor_max_num = 0;
	uint lookingfor_min_num = 0;

	/// <summary>
	/// True means the next toggle opens the drop-down list; each toggle or selection flips it.
	/// </summary>
	bool pop_offer = true;
	bool pop_lookingfor = true;

	MarketInfo now_info;

	#endregion

	#region static Property
	#endregion

	// Use this for initialization
	void Awake () 
	{
		// Scales the window per device type; any other device keeps the prefab's scale.
		if(U3dCmn.GetDeviceType() == DEVICE_TYPE.IPHONE)
	   	{
	   		transform.localScale = CommonData.iphonescale;
	   	}
	   	else if(U3dCmn.GetDeviceType() == DEVICE_TYPE.IPAD)
	   	{
	   		transform.localScale = CommonData.ipadscale;
	   	}

		now_info = U3dCmn.GetMarketInfo(BuildingManager.MarketLevel);
	}

	#region Private Methods

	#endregion

	#region Public Methods
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// Places the new window at the depth CommonData.GetDepth gives and initialises it;
	/// DismissPanel hands that depth back through SubDepth before destroying the window.
	/// </summary>
	public static GameObject OpenWindow()
	{
		GameObject win_obj = U3dCmn.GetObjFromPrefab("Market/MarketOfferWin");
		
		if(win_obj != null)
		{
			win_obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
			win_obj.GetComponent<MarketOfferWin>().InitialData();
		}
		return win_obj;
	}

	void DismissPanel()
	{
		CommonData.SubDepth(this.transform.localPosition.z);
		
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Resets the panel to iron offered for oil, both amounts 0, and both lists closed, then
	/// recomputes the offer cap for iron.
	/// </summary>
	public void InitialData()
	{
		iron_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Iron);
		oil_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Oil);
		silicon_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Silicon);
		gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);
	
		offering_obj.SetActive(false);
		lookingfor_obj.SetActive(false);
		pop_offer = true;
		pop_lookingfor = true;
	
		offering_res_type = RESOURCE_TYPE.IRON;
		lookingfor_res_type = RESOURCE_TYPE.OIL;
		
		RefreshSelectRes();
		RereshMaxResNum();
	
		offering_res_slider.sliderValue = 0;
		offering_res_input.text = "0";
	
		lookingfor_res_slider.sliderValue = 0;
		lookingfor_res_input.text = "0";
	}
	
	void PopOffering()
	{
		if(pop_offer)
		{
			offering_obj.SetActive(true);
		}
		else
		{
			offering_obj.SetActive(false);
		}
		
		pop_offer = !pop_offer;
	}
	
	/// <summary>
	/// Closes the list and flips the flag back so the next click reopens it; changing the offered
	/// type resets the offered amount and slider to 0, and RefreshSelectRes recomputes the cap for
	/// the new type.
	/// </summary>
	void SelectOffering(GameObject obj)
	{
		offering_obj.SetActive(false);
		pop_offer = !pop_offer;
		
		offering_res_type = U3dCmn.GetResType(obj.name);
		from_res_num = 0;

		offering_res_slider.sliderValue = 0;

		RefreshTopRes();
		RefreshSelectRes();
	}
	
	void PopLookingFor()
	{
		if(pop_lookingfor)
		{
			lookingfor_obj.SetActive(true);
		}
		else
		{
			lookingfor_obj.SetActive(false);
		}
		pop_lookingfor = !pop_lookingfor;
	}
	
	/// <summary>
	/// Only the wanted type changes here; the amounts and the wanted band are left as they are.
	/// </summary>
	void SelectLookingFor(GameObject obj)
	{
		lookingfor_obj.SetActive(false);
		pop_lookingfor = !pop_lookingfor;
		
		lookingfor_res_type = U3dCmn.GetResType(obj.name);
		RefreshSelectRes();
	}
	
	void RefreshSelectRes()
	{
		offering_res_label.text = U3dCmn.GetResName((uint)offering_res_type);
		lookingfor_res_label.text = U3dCmn.GetResName((uint)lookingfor_res_type);
		
		RereshMaxResNum();
	}
	
	/// <summary>
	/// Slider position times the cap, rounded down to 1000; for example, 0.37 × 20000 = 7400
	/// becomes 7000. A new offered amount resets the wanted amount and its band.
	/// </summary>
	void OfferingSliderChange()
	{
		uint num = (uint)(offering_res_slider.sliderValue * offering_max_num);
		num = num / 1000 * 1000;
		
		offering_res_input.text = U3dCmn.GetNumStr(num);
		
		from_res_num = num;
		
		RefreshTopRes();
		RrefreshLookingforMaxMin(num);
	}
	
	void OfferingInPutChange()
	{
		// A cap of 0 also lands here, which keeps the rate computation below from dividing by
		// zero.
		if(!U3dCmn.IsNumeric(offering_res_input.text) || offering_max_num == 0)
		{
			offering_res_input.text = "0";
			offering_res_slider.sliderValue = 0;
		}
		else
		{
			uint num = uint.Parse(offering_res_input.text);
			
			// Rounds down, then clamps to the cap; for example, an input of 12345 with a cap of
			// 10000 becomes 12000, then 10000, which puts the slider at 1.0.
			num = num / 1000 * 1000;
			
			if(num > offering_max_num)
			{
				 num = offering_max_num;
			}

			float rate = (float)num / offering_max_num;
			offering_res_slider.sliderValue = rate;

			offering_res_input.text = U3dCmn.GetNumStr(num);
			
			from_res_num = num;
			
			RefreshTopRes();
			RrefreshLookingforMaxMin(num);
		}
	}
	
	void LookingforSliderChange()
	{
		// The slider covers only the band above the minimum; for example, with a band of 5000 to
		// 15000, a slider at 0.55 gives 5500, rounded to 5000, so the wanted amount is 10000.
		uint num = (uint)(lookingfor_res_slider.sliderValue * (lookingfor_max_num - lookingfor_min_num));
		
		num = num / 1000 * 1000;
		
		lookingfor_res_input.text = U3dCmn.GetNumStr(lookingfor_min_num + num);
		
		to_res_num = lookingfor_min_num + num;
		
		RefreshBenefit();
	}
	
	void LookingforInPutChange()
	{
		if(!U3dCmn.IsNumeric(lookingfor_res_input.text) || lookingfor_max_num == 0)
		{
			lookingfor_res_input.text = "0";
			lookingfor_res_slider.sliderValue = 0;
		}
		else
		{
			uint num = uint.Parse(lookingfor_res_input.text);
			
			num = num / 1000 * 1000;
			
			if(num > lookingfor_max_num)
			{
				num = lookingfor_max_num;
			}
			else if(num < lookingfor_min_num)
			{
				num = lookingfor_min_num;
			}

			// With no band (max not above min, for example when no amount is offered) the slider
			// stays at 0 rather than dividing by zero.
			float rate = lookingfor_max_num > lookingfor_min_num ? (float)(num - lookingfor_min_num) / (lookingfor_max_num - lookingfor_min_num) : 0f;
			lookingfor_res_slider.sliderValue = rate;
			
			lookingfor_res_input.text = U3dCmn.GetNumStr(num);
			to_res_num = num;
		}
	}
	
	/// <summary>
	/// If the type matches none of the four branches, offering_max_num keeps its previous value
	/// before the capacity cap is applied.
	/// </summary>
	void RereshMaxResNum()
	{
		if(offering_res_type == RESOURCE_TYPE.IRON)
		{
			offering_max_num = CommonData.player_online_info.Iron / 1000 * 1000;
		}
		else if(offering_res_type == RESOURCE_TYPE.OIL)
		{
			offering_max_num = CommonData.player_online_info.Oil / 1000 * 1000;
		}
		else if(offering_res_type == RESOURCE_TYPE.SILICON)
		{
			offering_max_num = CommonData.player_online_info.Silicon / 1000 * 1000;
		}
		else if(offering_res_type == RESOURCE_TYPE.GOLD)
		{
			offering_max_num = CommonData.player_online_info.Gold / 1000 * 1000;
		}
		
		// For example, iron 23456 rounds to 23000; with a capacity of 5000 and 3 caravans left the
		// cap is 15000, so 15000 is used.
		uint capacity = now_info.Capacity * MarketManager.Instance.left_caravan_num;
		if(offering_max_num > capacity)
		{
			offering_max_num = capacity;
		}
	}

	/// <summary>
	/// Recomputes the wanted band from the offered amount and clears the wanted amount. If
	/// MaxBeneift were 1.5 and MinBenefit 0.5, offering 10000 would give a maximum of 15000
	/// (rounded down) and a minimum of 5000 (rounded up), so the band stays inside the exact ratio
	/// range.
	/// </summary>
	void RrefreshLookingforMaxMin(uint max_num)
	{
		lookingfor_res_slider.sliderValue = 0;
		lookingfor_res_input.text = "0";
		to_res_num = 0;
		
		lookingfor_max_num = (uint)Mathf.FloorToInt(max_num * CommonMB.MarketConfig_Cfg.MaxBeneift) / 1000 * 1000;
		lookingfor_min_num = (uint)Mathf.CeilToInt(max_num * CommonMB.MarketConfig_Cfg.MinBenefit / 1000f) * 1000;
		RefreshBenefit();
	}
	
	void RefreshBenefit()
	{
		float benefit = 0f;
		if(to_res_num > 0)
		{
			// Ratio of offered to wanted; it stays 0 while nothing is wanted, so there is no
			// division by zero.
			benefit = (float)from_res_num / to_res_num;
		}

		benefit_label.text = U3dCmn.GetFloatStr(benefit, 1);

		// Caravans needed is the offered amount divided by capacity, rounded up; for example,
		// 12000 at a capacity of 5000 needs 3. The label shows caravans left, then caravans
		// needed.
		uint remainder = from_res_num % now_info.Capacity;
		uint from_tool_num = from_res_num / now_info.Capacity;
		if (remainder > 0)
		{
			from_tool_num++;
		}

        caravan_label.text = MarketManager.Instance.left_caravan_num + "/" + from_tool_num;
        capacity_label.text = U3dCmn.GetNumStr(offering_max_num) + "/" + U3dCmn.GetNumStr(from_res_num);
	}
	
	/// <summary>
	/// Shows every stock as it is, then previews the chosen offered type with the offered amount
	/// already subtracted.
	/// </summary>
	void RefreshTopRes()
	{
		iron_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Iron);
		oil_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Oil);
		silicon_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Silicon);
		gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);
		
		if(offering_res_type == RESOURCE_TYPE.IRON)
		{
			iron_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Iron - from_res_num);
		}
		else if(offering_res_type == RESOURCE_TYPE.OIL)
		{
			oil_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Oil - from_res_num);
		}
		else if(offering_res_type == RESOURCE_TYPE.SILICON)
		{
			silicon_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Silicon - from_res_num);
		}
		else if(offering_res_type == RESOURCE_TYPE.GOLD)
		{
			gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold - from_res_num);
		}
	}
	
	/// <summary>
	/// Rejects a zero amount on either side (tip 387) and identical types (tip 388) before anything
	/// is sent; the server's reply closes this window through DismissPanel.
	/// </summary>
	void ReqMakeOffer()
	{
		if(from_res_num == 0 || to_res_num == 0)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(387));
			return;
		}
		
		if(offering_res_type == lookingfor_res_type)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(388));
			return;
		}

		MarketManager.Instance.AddResourceDeal((uint)offering_res_type, from_res_num, (uint)lookingfor_res_type, to_res_num);
	}
	#endregion

	#region 不一般的东西
	#endregion
}
