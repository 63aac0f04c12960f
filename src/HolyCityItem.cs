/*
 * Fills one holy-city row of the grail-war list. The icon and grail count come from the
 * HolyCityInfo for the city's level, and the slider shows current over total army force. The name
 * gets "[x,y]" coordinates only when common define 25 equals 1.
 */
using UnityEngine;

public class HolyCityItem : MonoBehaviour {

	public UISprite city_icon;
	public UILabel city_name;
	public UILabel grail_num_label;
	public UILabel force_label;
	public UISlider force_slider;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitialData(GAMECMD.CupWarCityListUnit city_data)
	{
		HolyCityInfo city_info = U3dCmn.GetHolyCityInfo(city_data.nLevel5);		
		city_icon.spriteName = U3dCmn.GetHolyCityIcon(city_info.CityType);
		grail_num_label.text = city_info.GrailNum.ToString();
		// For example, 3000 of 12000 force gives a slider value of 0.25.
		float percent = ((float)(city_data.nArmyForce6)) / ((float)(city_data.nTotalArmyForce7));
		force_label.text = U3dCmn.GetNumStr(city_data.nArmyForce6) + "/" + U3dCmn.GetNumStr(city_data.nTotalArmyForce7);
		force_slider.sliderValue = percent;
		int enable_show_pos = U3dCmn.GetCmnDefNum(25u);
		if (enable_show_pos == 1)
		{
			city_name.text = DataConvert.BytesToStr(city_data.szName2) + " [" + city_data.nPosX3 + "," + city_data.nPosY4 + "]";
		}
		else
		{
			city_name.text = DataConvert.BytesToStr(city_data.szName2);
		}
	}
}
