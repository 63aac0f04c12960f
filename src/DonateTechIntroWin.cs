/*
 * Popup that shows a guild tech, or the guild itself, and how much development is still needed to
 * reach the next level. OpenWindow instantiates the prefab and plays its position and scale tweens
 * forward, and DismissPanel plays them in reverse. The caller fills the labels with either
 * InitialTechData or InitialGuildData.
 */
using UnityEngine;

public class DonateTechIntroWin : MonoBehaviour
{
	public TweenPosition tween_position;
	public TweenScale tween_scale;
	public UILabel name_label;
	public UILabel desc_label;
	public UILabel level_limit_label;
	public UILabel dev_need_label;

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
		GameObject prefab = U3dCmn.GetObjFromPrefab("Guild/DonateTechIntroWin");
		if(prefab != null)
		{
			prefab.GetComponent<DonateTechIntroWin>().tween_position.Play(true);
			prefab.GetComponent<DonateTechIntroWin>().tween_scale.Play(true);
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
		// Each call flips the flag, and the object is destroyed only on calls that leave it false,
		// so every other call destroys the window.
		open_win = !open_win; 
		if(!open_win)
			Destroy(this.gameObject);
	}

	public void InitialTechData(GAMECMD.GuildTechUnit tech_unit)
	{
		// The level 1 row is read only for the tech name; the next-level row, read below, supplies
		// the Dev requirement.
		GuildTechInfo now_tech_info = U3dCmn.GetGuildTechInfo(tech_unit.nExcelID1, 1);
		string tech_name = now_tech_info.TechName;
		
		desc_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(268), tech_name);
		GuildTechInfo tech_info = U3dCmn.GetGuildTechInfo(tech_unit.nExcelID1, tech_unit.nLevel2 + 1);
		name_label.text = tech_name + " Lv." + tech_unit.nLevel2;
		
		// Abs keeps the number positive even if current Dev exceeds the target; for example, next
		// level needing 500 with 320 held shows 180.
		int dev_need = System.Math.Abs(tech_info.Dev - (int)tech_unit.nDev3);
		dev_need_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(199), dev_need);

		level_limit_label.text = U3dCmn.GetWarnErrTipFromMB(200);
	}

	public void InitialGuildData()
	{
		name_label.text = CommonData.player_online_info.AllianceName + " Lv." + GuildManager.instance.my_guild_info.nLevel12;
		desc_label.text = U3dCmn.GetWarnErrTipFromMB(201);
		level_limit_label.text = string.Empty;
		// Same gap for the guild: GuildDev of level nLevel12 + 1 against the guild's current
		// nDev7, shown as an absolute value.
		int dev_need = System.Math.Abs((int)(GuildManager.instance.my_guild_info.nDev7 - U3dCmn.GetGuildInfo(GuildManager.instance.my_guild_info.nLevel12+1).GuildDev));
		dev_need_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(199), dev_need);
	}
	
}
