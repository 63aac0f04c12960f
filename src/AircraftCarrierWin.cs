/*
 * Drives the carrier equipment window: OpenWindow instantiates the prefab at a reserved UI depth
 * and calls InitialData, which refreshes the four slot items and the percentage bonus labels.
 * Clicking a slot hides the property panel and hands that slot to OperateEquipPanel. That panel
 * sets the static open_synth_equip_panel flag when it shows its synthesis list, so a later
 * InitialData keeps the equip panel open and refreshes it instead of resetting to the property
 * view.
 */
using UnityEngine;

public class AircraftCarrierWin : MonoBehaviour 
{
	public UILabel atk_label;
	public UILabel def_label;
	public UILabel accurate_label;
	public UILabel resist_label;
	public UILabel crit_label;
	public UILabel avoid_label;
	public GameObject property_panel;
	public OperateEquipPanel operate_equip_panel;

	public HeroEquipItem equip_plane;
	public HeroEquipItem equip_radar;
	public HeroEquipItem equip_fire_control;
	public HeroEquipItem equip_reactor;

	/// <summary>
	/// Static, so it outlives any one window instance; OpenWindow clears it only after its
	/// InitialData call, so that call still sees the value left from before.
	/// </summary>
	public static bool open_synth_equip_panel = false;

	void Awake ()
	{
		// Scales the whole window per device type; any other device type keeps the prefab scale.
		if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}else if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	static public GameObject OpenWindow()
	{
		GameObject uiWin = U3dCmn.GetObjFromPrefab( "AircraftCarrier/AircraftCarrierWin");
		if(uiWin != null)
		{
			// Takes a depth from CommonData; DismissPanel hands the same z back with SubDepth
			// before destroying the window.
			uiWin.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());			
			AircraftCarrierWin win_script = uiWin.GetComponent<AircraftCarrierWin>();				
			win_script.InitialData();
			open_synth_equip_panel = false;
		}
		//New quest system
		NewbieQuestManager.Instance.HidePromptArrow(250);	//Hide the prompt arrow on the main building
		NewbieQuestManager.Instance.GuideCharSelectEquip();

		PlayerInfoManager.instance.equip_prompt.SetActive(false);
		PlayerInfoManager.instance.show_equip_warn = true;

		return uiWin;
	}

	void DismissPanel()
	{	
		CommonData.SubDepth( transform.localPosition.z );
		Destroy(gameObject);
		NewbieQuestManager.Instance.HideUIPromptArrow();
	}

	public void InitialData()
	{
		// When the flag is false the window resets to the property panel and rewinds the equip
		// panel tween, so a later Play starts from the beginning.
		if(!open_synth_equip_panel)
		{
			property_panel.gameObject.SetActive(true);
			operate_equip_panel.gameObject.SetActive(false);
			operate_equip_panel.GetComponent<UITweener>().Reset();
		}

		InitialEquip();
		InitialEquipAdd();

		// Runs after the slots were refreshed, so the equip panel rebuilds from the updated slot
		// data.
		if(open_synth_equip_panel)
		{
			operate_equip_panel.RefreshData();
		}
	} 

	void InitialEquip()
	{
		equip_plane.InitialData();
		equip_radar.InitialData();
		equip_fire_control.InitialData();
		equip_reactor.InitialData();		

		// Assigning onClick replaces any earlier handler, so repeated InitialData calls do not
		// stack clicks.
		UIEventListener.Get(equip_plane.gameObject).onClick = OpenMyEquipInfo;
		UIEventListener.Get(equip_radar.gameObject).onClick = OpenMyEquipInfo;
		UIEventListener.Get(equip_fire_control.gameObject).onClick = OpenMyEquipInfo;
		UIEventListener.Get(equip_reactor.gameObject).onClick = OpenMyEquipInfo;
	}

	void InitialEquipAdd()
	{
		// The bonus fraction is shown as a rounded percent: 0.125 gives 12.5, which
		// Convert.ToInt32 rounds to even, so the label reads "+12%".
		atk_label.text = "+"+System.Convert.ToInt32(U3dCmn.CalcEquipAdd(CMNCMD.PropertyType.ATK)*100)+"%";
		def_label.text = "+"+System.Convert.ToInt32(U3dCmn.CalcEquipAdd(CMNCMD.PropertyType.DEF)*100)+"%";
		crit_label.text = "+"+System.Convert.ToInt32(U3dCmn.CalcEquipAdd(CMNCMD.PropertyType.CRIT)*100)+"%";
		resist_label.text = "+"+System.Convert.ToInt32(U3dCmn.CalcEquipAdd(CMNCMD.PropertyType.RESIST)*100)+"%";
		avoid_label.text = "+"+System.Convert.ToInt32(U3dCmn.CalcEquipAdd(CMNCMD.PropertyType.AVOID)*100)+"%";
		accurate_label.text = "+"+System.Convert.ToInt32(U3dCmn.CalcEquipAdd(CMNCMD.PropertyType.ACCURATE)*100)+"%";
	}

	void OpenMyEquipInfo(GameObject obj)
	{
		HeroEquipItem item = obj.GetComponent<HeroEquipItem>();
		// Swaps the property panel for the equip panel and plays its tween forward before filling
		// it with the clicked slot.
		property_panel.gameObject.SetActive(false);
		operate_equip_panel.gameObject.SetActive(true);
		operate_equip_panel.GetComponent<UITweener>().Play(true);
		operate_equip_panel.InitialData(item);

		NewbieQuestManager.Instance.GuideCharEquipBtn();
	}

	public void OpenHelpWin()
	{
		// The flag is set before OpenWindow so it is already in place when SettingWin opens.
		SettingWin.OpenAircraftCarrier = true;
		SettingWin.OpenWindow();
	}

}
