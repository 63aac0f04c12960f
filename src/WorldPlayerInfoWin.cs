/*
 * Shows the details of another player's or the local player's city tile on the world map and
 * routes each button press to the matching follow-up window or march request. OpenWindow creates
 * the panel at the current UI depth, and InitialData must then be called with the tile entry: it
 * fills the labels, works out the march time and chooses which buttons are visible from ownership,
 * alliance, friendship and siege state. The entry is kept in now_entry so that later button
 * handlers can read its position, name, level and account id. Handlers that start a march close
 * this panel first and then open SoldierDeployWin.
 */
using UnityEngine;
using System;

public class WorldPlayerInfoWin : MonoBehaviour
{
    public UILabel title_label;
    public UILabel charname_label;
    public UILabel guild_label;
    public UILabel position_label;
    public UILabel desc_label;
	public UILabel force_label;
	public UILabel arrival_time_label;
    public GameObject mail_btn;
	public GameObject favorite_btn;
	public GameObject detect_btn;
	public GameObject attack_btn;
    public GameObject assist_btn;
    public GameObject friend_btn;
    public GameObject backcity_btn;
    public GameObject besiege_btn;
    public GameObject rescue_btn;
	public GameObject collect_ok_btn;
    /// <summary>
    /// Set only by InitialData, so every button handler depends on InitialData having run first, or
    /// the entry would be null.
    /// </summary>
    TiledCityEntry now_entry;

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
        // The prefab is placed at the depth returned by CommonData.GetDepth; DismissPanel hands
        // that same z back through SubDepth, so the two calls stay paired.
        GameObject window_prefab = U3dCmn.GetObjFromPrefab("WorldMap/WorldPlayerInfoWin");
        if (window_prefab != null)
        {
            window_prefab.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }

        return window_prefab;
    }

    void DismissPanel()
    {
        // Returns the depth this panel took in OpenWindow before the object is destroyed.
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }

    public void InitialData(TiledCityEntry citycard)
    {
        now_entry = citycard;
        title_label.text = U3dCmn.GetWarnErrTipFromMB(93);
		charname_label.text = citycard.CharName + " (Lv" + citycard.level + ")";
        guild_label.text = citycard.GuildName;
        position_label.text = "[" + citycard.nPosX + "," + citycard.nPosY + "]";
        force_label.text = U3dCmn.GetNumStr(citycard.TotalForce);

		// The speed value is multiplied by distance, so it acts as time per unit of distance, and
		// the bonuses divide it. For example, speed 10, a 3-by-4 offset (distance 5), a 0.5 status
		// rate and a 0 tech rate give 10*5/1.5 = 33.3, which CeilToInt rounds up to 34 seconds.
		float speed = U3dCmn.GetCmnDefNum((uint)(CMNCMD.CMNDEF.MarchArmySpeed));
		float dis = Mathf.Sqrt((CommonData.player_online_info.PosX - citycard.nPosX) * (CommonData.player_online_info.PosX - citycard.nPosX) + (CommonData.player_online_info.PosY - citycard.nPosY) * (CommonData.player_online_info.PosY - citycard.nPosY));
		
		float speed_acc_rate = KingdomStatusManager.Instance.GetStatusAddRate((uint)CMNCMD.STAT.MarshalSpeedup);
		float tile_speed_acc = TechnologyManager.instance.GetTechAddRate((uint)CMNCMD.TECH_EFFECT_TYPE.MarchSpeed);

		int arrival_time = Mathf.CeilToInt(speed * dis / ((1 + speed_acc_rate) * (1 + tile_speed_acc)) );
		string unit_str = U3dCmn.GetTimeStrFromSec(arrival_time);
		// Times of 3600 seconds or more are wrapped in a red NGUI colour tag; shorter times are
		// white.
		if(arrival_time >= 3600)
			unit_str = "[FF0000]" + unit_str + "[-]";
		else
			unit_str = "[FFFFFF]" + unit_str + "[-]";
		arrival_time_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(122), unit_str);


        // On the player's own city only the back-to-city button is shown and the description is
        // cleared.
        if (citycard.nAccountID == CommonData.player_online_info.AccountID)
        {
            mail_btn.SetActive(false);
            favorite_btn.SetActive(false);
            detect_btn.SetActive(false);
			attack_btn.SetActive(false);
            assist_btn.SetActive(false);
            rescue_btn.SetActive(false);
            friend_btn.SetActive(false);
            besiege_btn.SetActive(false);
            backcity_btn.SetActive(true);
            desc_label.text = "";

        }
        else
        {
            mail_btn.SetActive(true);
            favorite_btn.SetActive(true);
            detect_btn.SetActive(true);
			attack_btn.SetActive(true);
            friend_btn.SetActive(true);

            // Only a value of exactly 1 for this common definition shows the besiege button.
            int is_siege_enable = U3dCmn.GetCmnDefNum(38);
            if (is_siege_enable == 1)
            {
                besiege_btn.SetActive(true);
            }
            else
            {
                // With besiege hidden, the remaining buttons are moved to x -80 and 80.
                besiege_btn.SetActive(false);

                detect_btn.transform.localPosition = new Vector3(-80, detect_btn.transform.localPosition.y, detect_btn.transform.localPosition.z);
                assist_btn.transform.localPosition = new Vector3(80, assist_btn.transform.localPosition.y, assist_btn.transform.localPosition.z);
                rescue_btn.transform.localPosition = new Vector3(80, rescue_btn.transform.localPosition.y, rescue_btn.transform.localPosition.z);
                attack_btn.transform.localPosition = new Vector3(80, rescue_btn.transform.localPosition.y, rescue_btn.transform.localPosition.z);
            }

            backcity_btn.SetActive(false);

            // A city that is under siege always gets the same description, whatever its friend or
            // alliance state; otherwise friend takes precedence over alliance.
            if (citycard.Siege == 0)
            {
                if (citycard.Friend == 1)
                {
                    desc_label.text = U3dCmn.GetWarnErrTipFromMB(479);
                }
                else if (citycard.GuildName != string.Empty && citycard.GuildName == CommonData.player_online_info.AllianceName)
                {
                    desc_label.text = U3dCmn.GetWarnErrTipFromMB(480);
                }
                else
                {
                    desc_label.text = U3dCmn.GetWarnErrTipFromMB(91);
                }
            }
            else
            {
                desc_label.text = U3dCmn.GetWarnErrTipFromMB(417);
            }


            // Allies and friends never see attack or besiege, even when besiege is enabled. They
            // get assist while not under siege and rescue while under siege, placed at x 80.
            if ((citycard.GuildName != string.Empty && citycard.GuildName == CommonData.player_online_info.AllianceName) || citycard.Friend == 1)
            {
                attack_btn.SetActive(false);
                besiege_btn.SetActive(false);
                detect_btn.transform.localPosition = new Vector3(-80, detect_btn.transform.localPosition.y, detect_btn.transform.localPosition.z);
                if (citycard.Siege == 0)
                {
                    assist_btn.SetActive(true);
                    assist_btn.transform.localPosition = new Vector3(80, assist_btn.transform.localPosition.y, assist_btn.transform.localPosition.z);
                    rescue_btn.SetActive(false);
                }
                else
                {
                    rescue_btn.SetActive(true);
                    rescue_btn.transform.localPosition = new Vector3(80, rescue_btn.transform.localPosition.y, rescue_btn.transform.localPosition.z);
                    assist_btn.SetActive(false);
                }
            }
            else
            {
                attack_btn.SetActive(true);
                assist_btn.SetActive(false);
                rescue_btn.SetActive(false);
            }
        }

        // Shows the guild name in green for an ally, but not on the player's own city.
        if (citycard.GuildName != string.Empty && citycard.GuildName == CommonData.player_online_info.AllianceName && citycard.nAccountID != CommonData.player_online_info.AccountID)
        {
            guild_label.text = "[00FF00]" + citycard.GuildName + "[-]";
        }

        if (citycard.Friend == 1)
        {
            charname_label.text = "[00FF00]" + citycard.CharName + " (Lv" + citycard.level + ")[-]";
        }

        // The favourite marker is shown when this position is already among the saved positions.
        if (FavoriteManager.instance.CheckCollectPos(citycard.nPosX, citycard.nPosY) == true)
        {
            collect_ok_btn.SetActive(true);
        }
        else
        {
            collect_ok_btn.SetActive(false);
        }

    }

    void PvpAttack()
    {
        SoundManager.PlayClickSound();
        // The panel is dismissed before the deploy window opens. now_entry can still be read
        // afterwards because Unity's Destroy takes effect later in the frame.
        DismissPanel();

        GameObject window_prefab = SoldierDeployWin.OpenWindow();
        if (window_prefab != null)
        {
            // Mode 1 is the value for attacking a player city; WorldResInfoWin passes 2 for a
            // resource tile.
            window_prefab.GetComponent<SoldierDeployWin>().InitialMarchData(now_entry.nPosX, now_entry.nPosY, 1);
            SoldierDeployWin.StartBattleCallBack = StartBattleRst;
        }
    }

    public void StartBattleRst()
    {
        // Only clears the static hook, so the deploy window does not keep a reference back to this
        // destroyed panel.
        SoldierDeployWin.StartBattleCallBack = null;
    }

    public void BackToCity()
    {
        SoundManager.PlayClickSound();
        DismissPanel();
        SceneManager.instance.SwitchScene();
    }

    void FavoritePos()
    {
		SoundManager.PlayClickSound();
        GameObject window_prefab = CollectPosWin.OpenWindow();
        if (window_prefab != null)
        {
            // The favourite is saved under the character name, and this panel closes after the
            // collection window has been opened.
            window_prefab.GetComponent<CollectPosWin>().InitialData(now_entry.nPosX, now_entry.nPosY, now_entry.CharName);

        }

        DismissPanel();
    }

    void WriteMail()
    {
        GameObject window_prefab = WriteMessageWin.OpenWindow();
        if (window_prefab != null)
        {
            UIInput recv_input = window_prefab.GetComponent<WriteMessageWin>().recv_input;
            // Prefills the recipient and disables the input so the name cannot be changed; this
            // panel stays open.
            recv_input.text = now_entry.CharName;
            recv_input.enabled = false;
        }
    }

	void DetectPlayer()
	{
		uint need_gold=0;
		// Levels missing from DetectInfo_Map cost 0 gold and therefore always pass the gold check.
		if(CommonMB.DetectInfo_Map.Contains(now_entry.level))
		{
			need_gold = (uint)(CommonMB.DetectInfo_Map[now_entry.level]);
		}
		
		if(need_gold > CommonData.player_online_info.Gold)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(33));
			return;
		}

		string tip_msg = string.Format(U3dCmn.GetWarnErrTipFromMB(149), need_gold);
		// The detect request is sent only after the player confirms in the popup.
		PopConfirmWin.instance.ShowPopWin(tip_msg, SureDetectRes);
	}

	void SureDetectRes(GameObject obj)
	{
		// The popup object passed in is ignored; the target comes from now_entry.
		MarchManager.instance.DetectPlayer(now_entry.nPosX, now_entry.nPosY);
	}

    public void AddFriend()
    {
        // The target account is passed through a static field that is set just before the window
        // opens.
        SNSWin.account_id = now_entry.nAccountID;
        SNSWin.OpenWindow();
    }

    public void AssistFriend()
    {
        SoundManager.PlayClickSound();
        DismissPanel();

        GameObject window_prefab = SoldierDeployWin.OpenWindow();
        if (window_prefab != null)
        {
            // Unlike attack and besiege, assist and rescue also pass the target account id.
            window_prefab.GetComponent<SoldierDeployWin>().InitialAssistData(now_entry.nPosX, now_entry.nPosY, now_entry.nAccountID, 108);
            SoldierDeployWin.StartBattleCallBack = StartAssistRst;
        }   
    }

    public void StartAssistRst()
    {
        SoldierDeployWin.StartBattleCallBack = null;
    }

    public void BesiegeCity()
    {
        SoundManager.PlayClickSound();
        DismissPanel();

        GameObject window_prefab = SoldierDeployWin.OpenWindow();
        if (window_prefab != null)
        {
            window_prefab.GetComponent<SoldierDeployWin>().InitialSiegeData(now_entry.nPosX, now_entry.nPosY, 6);
            SoldierDeployWin.StartBattleCallBack = StartBattleRst;
        }
    }

    public void RescueFriend()
    {
        SoundManager.PlayClickSound();
        DismissPanel();

        GameObject window_prefab = SoldierDeployWin.OpenWindow();
        if (window_prefab != null)
        {
            window_prefab.GetComponent<SoldierDeployWin>().InitialRescueData(now_entry.nPosX, now_entry.nPosY, now_entry.nAccountID, 109);
            SoldierDeployWin.StartBattleCallBack = StartBattleRst;
        }
    }
}
