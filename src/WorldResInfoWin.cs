/*
 * Shows a world-map resource tile: its level, boosted output, march time, and whether it is
 * occupied. It also sends the attack, detect and favourite buttons to the same follow-up windows
 * that the player-city panel uses. OpenWindow creates the panel at the current depth, and
 * InitialData must be called next so that now_entry is available to the button handlers.
 */
using UnityEngine;
using System;

public class WorldResInfoWin : MonoBehaviour
{
	public UILabel production_label;
	public UILabel title_label;
	public UILabel position_label;
	public UILabel desc_label;
	public UILabel arrival_time_label;
	public UIImageButton detect_btn;
	public UIImageButton attack_btn;
	public GameObject collect_ok_btn;
	TiledResEntry now_entry;
	
	void Awake()
	{
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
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

	public static GameObject OpenWindow()
    {
		GameObject window_prefab = U3dCmn.GetObjFromPrefab("WorldMap/WorldResInfoWin");
		if (window_prefab != null)
        {
			// This depth is returned by DismissPanel through SubDepth.
			window_prefab.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
		
		return window_prefab;
	}
	
	void DismissPanel()
    {
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	public void InitialData(TiledResEntry rescard)
    {
		now_entry=rescard;

		string res_name = U3dCmn.GetWorldResName(rescard.nType);

		title_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(57), res_name, rescard.nLevel);
		position_label.text = rescard.nPosX + "," + rescard.nPosY;
		
		// The tile's base Production is multiplied by 60 and then by both bonuses. For example, 10
		// becomes 600, and with a tech rate of 0.2 and a collection rate of 0.1 this gives
		// 600*1.2*1.1 = 792. The cast to uint drops any fraction.
		float production = (float)(U3dCmn.GetWorldResInfo(rescard.nType, rescard.nLevel).Production * 60);
		
		float collection_rate = KingdomStatusManager.Instance.GetCollectAccRate();
		float tile_resource_acc = TechnologyManager.instance.GetTechAddRate((uint)CMNCMD.TECH_TYPE.COLLECT_ACC);
		production = production * (1 + tile_resource_acc) * (1 + collection_rate);
		string num_str = U3dCmn.GetNumStr((uint)production);

		string world_res_name = U3dCmn.GetResName(rescard.nType);
		production_label.text = world_res_name + " " + string.Format(U3dCmn.GetWarnErrTipFromMB(86), num_str);

		float speed = U3dCmn.GetCmnDefNum((uint)(CMNCMD.CMNDEF.MarchArmySpeed));
		float dis = Mathf.Sqrt((CommonData.player_online_info.PosX - rescard.nPosX) * (CommonData.player_online_info.PosX - rescard.nPosX) + (CommonData.player_online_info.PosY - rescard.nPosY) * (CommonData.player_online_info.PosY - rescard.nPosY));

		// Both rate variables are reused here to hold the march-speed bonuses, so the march time
		// uses the same formula as the player-city panel.
		collection_rate = KingdomStatusManager.Instance.GetStatusAddRate((uint)CMNCMD.STAT.MarshalSpeedup);
		tile_resource_acc = TechnologyManager.instance.GetTechAddRate((uint)CMNCMD.TECH_EFFECT_TYPE.MarchSpeed);

		int arrival_time = Mathf.CeilToInt(speed * dis / ((1 + collection_rate) * (1 + tile_resource_acc)));
		string unit_str = U3dCmn.GetTimeStrFromSec(arrival_time);
		if (arrival_time >= 3600)
			unit_str = "[FF0000]" + unit_str + "[-]";
		else
			unit_str = "[FFFFFF]" + unit_str + "[-]";

		arrival_time_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(122), unit_str);

        // An occupied tile keeps its buttons visible but makes them unclickable by turning off
        // their colliders and showing the disabled sprite.
        if (rescard.Occupy == 1)
        {
            detect_btn.GetComponent<Collider>().enabled = false;
            detect_btn.target.spriteName = "button_disable";


            attack_btn.GetComponent<Collider>().enabled = false;
            attack_btn.target.spriteName = "button_disable";

            desc_label.text = U3dCmn.GetWarnErrTipFromMB(92);
        }
        else
        {
            detect_btn.GetComponent<Collider>().enabled = true;
            detect_btn.target.spriteName = "button1";

            attack_btn.GetComponent<Collider>().enabled = true;
            attack_btn.target.spriteName = "button1";

            desc_label.text = U3dCmn.GetWarnErrTipFromMB(88);
        }

		// The favourite marker shows whether this position is already saved.
		if(FavoriteManager.instance.CheckCollectPos(rescard.nPosX, rescard.nPosY) == true)
		{
			collect_ok_btn.SetActive(true);
		}
		else
		{
			collect_ok_btn.SetActive(false);
		}
	}
	
	void AttackRes()
    {
		SoundManager.PlayClickSound();
        DismissPanel();
        
        GameObject window_prefab = SoldierDeployWin.OpenWindow();
        if (window_prefab != null)
        {
            // Mode 2 marks the march as an attack on a resource tile.
            window_prefab.GetComponent<SoldierDeployWin>().InitialMarchData(now_entry.nPosX,now_entry.nPosY, 2);
            SoldierDeployWin.StartBattleCallBack = StartBattleRst;
        }
    }

    public void StartBattleRst()
    {
        SoldierDeployWin.StartBattleCallBack = null;
    }

	void FavoritePos()
	{
		SoundManager.PlayClickSound();
		GameObject window_prefab = CollectPosWin.OpenWindow();
		if (window_prefab != null)
		{
			// The favourite is saved under the formatted title text, because a resource tile has
			// no character name.
			window_prefab.GetComponent<CollectPosWin>().InitialData(now_entry.nPosX, now_entry.nPosY, title_label.text);

		}

		DismissPanel();
	}

	void DetectRes()
	{
		uint need_gold=0;
		// As for players, a level missing from DetectInfo_Map costs no gold.
		if(CommonMB.DetectInfo_Map.Contains(now_entry.nLevel))
		{
			need_gold = (uint)(CommonMB.DetectInfo_Map[now_entry.nLevel]);
		}
		
		if(need_gold > CommonData.player_online_info.Gold)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(33));
			return;
		}

		string tip_msg = string.Format(U3dCmn.GetWarnErrTipFromMB(149), need_gold);
		PopConfirmWin.instance.ShowPopWin(tip_msg, SureDetectRes);
	}

	void SureDetectRes(GameObject obj)
	{
		// Runs only after the confirmation popup is accepted, and uses the stored tile position.
		MarchManager.instance.DetectWorldRes(now_entry.nPosX, now_entry.nPosY);
	}
}
