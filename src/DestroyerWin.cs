/*
 * Hosts the special tech window. OpenWindow builds it from its prefab at the next UI depth and
 * hides the manager's prompt icon, and DismissPanel gives that depth back and destroys the window.
 * InitialData, which DestroyerManager also calls by message, either rebuilds the tech list or,
 * while the static ShowResarchTechUI flag is set, only refreshes the open research panel. The flag
 * is set by HideTechListPanel and cleared when research starts, when the research panel closes or
 * when the window is dismissed.
 */
using UnityEngine;
using System.Collections;

public class DestroyerWin : MonoBehaviour {

    public UILabel diamond_label;
    public GameObject tech_item;
    public UIDraggablePanel tech_panel;
    public UIGrid tech_grid;
    public GameObject research_tech_panel;

    public UILabel artillery_atk_label;
    public UILabel missile_atk_label;
    public UILabel artillery_rate_label;
    public UILabel missile_rate_label;

    public ResearchDestroyerTechPanel research_panel;

    /// <summary>
    /// Static so DestroyerManager can clear it before asking the window to reload.
    /// </summary>
    public static bool ShowResarchTechUI = false;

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
        GameObject prefab = U3dCmn.GetObjFromPrefab("Destroyer/DestroyerWin");
		if (prefab != null)
        {
            // Places the window at the depth CommonData hands out; DismissPanel gives it back
            // through SubDepth.
            prefab.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
            DestroyerManager.instance.prompt_icon.gameObject.SetActive(false);
        }
        return prefab;
    }

    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
        ShowResarchTechUI = false;
    }

    public void InitialData()
    {
        diamond_label.text = CommonData.player_online_info.Diamond.ToString();
        if (ShowResarchTechUI)
        {
            research_panel.RefreshData();
        }
        else
        {
            tech_panel.gameObject.SetActive(true);
            research_panel.GetComponent<UITweener>().Reset();
            research_panel.gameObject.SetActive(false);
            U3dCmn.DeleteChildObj(tech_grid.gameObject);
            // Works on a clone, so removing researching techs leaves the shared description map
            // untouched.
            Hashtable tech_map = (Hashtable)CommonMB.SpecialTechDesc_Map.Clone();
            int i = 0;
            // Researching rows come first, ordered by event ID; each one removes its tech from the
            // clone so that tech is not listed twice.
            ArrayList res_tech_id_list = new ArrayList(DestroyerManager.ResearchingSpecialTechMap.Keys);
            res_tech_id_list.Sort();
            for (int k = 0; k < res_tech_id_list.Count; k++)
			{
                // A zero-padded index, e.g. 3 gives item03, so the names follow list order.
                string item_name = string.Format("item{0:D2}", i);
                GameObject obj = NGUITools.AddChild(tech_grid.gameObject, tech_item);
                obj.name = item_name;
                GAMECMD.MagicTimeEvent time_event = (GAMECMD.MagicTimeEvent)DestroyerManager.ResearchingSpecialTechMap[res_tech_id_list[k]];
                tech_map.Remove(time_event.nExcelID2);
                obj.GetComponent<DestroyerTechItem>().InitialResearchingData(time_event);
                i++;
            }
            // The remaining techs follow, ordered by excel ID.
            ArrayList tech_id_list = new ArrayList(tech_map.Keys);
            tech_id_list.Sort();
            for (int k = 0;k<tech_id_list.Count; k++)
            {
                
                string item_name = string.Format("item{0:D2}", i);
                GameObject obj = NGUITools.AddChild(tech_grid.gameObject, tech_item);
                obj.name = item_name;
                obj.GetComponent<DestroyerTechItem>().InitialTechData((SpecialTechDesc)tech_map[tech_id_list[k]]);
                i++;
            }
            tech_grid.Reposition();
            ShowDestroyerTechData();
        }
    }

    public void ShowDestroyerTechData()
    {
        GAMECMD.MagicUnit artillery_unit = DestroyerManager.instance.GetTopTech((uint)CMNCMD.SPECIAL_TECH.ARTILLERY);
        SpecialTechInfo artillery_info = U3dCmn.GetSpecialTechInfoFromMb(artillery_unit.nExcelID1, artillery_unit.nLevel2);
        GAMECMD.MagicUnit missile_unit = DestroyerManager.instance.GetTopTech((uint)CMNCMD.SPECIAL_TECH.MISSILE);
        SpecialTechInfo missile_info = U3dCmn.GetSpecialTechInfoFromMb(missile_unit.nExcelID1, missile_unit.nLevel2);
        artillery_atk_label.text = artillery_info.Attack.ToString();
        missile_atk_label.text = missile_info.Attack.ToString();
        // Rate is shown as a percentage, e.g. 0.25 becomes 25%.
        artillery_rate_label.text = artillery_info.Rate * 100 + "%";
        missile_rate_label.text = missile_info.Rate * 100 + "%";
    }

    public void HideTechListPanel()
    {
        // Set before the list is hidden, so any reload while the research panel is open refreshes
        // that panel instead of rebuilding the list.
        ShowResarchTechUI = true;
        tech_panel.gameObject.SetActive(false);
    }

    public void OpenRechargeWin()
    {
        RechargeWinApple.OpenWindow();
    }

    /// <summary>
    /// ÏÔÊ¾ËùÐèÏÕÒªÃû³Æ
    /// </summary>
    public void ShowMaterialHelp()
    {
        EquipMaterialHelpWin.OpenWindow();
    }

    /// <summary>
    /// ´ò¿ª°ïÖúÒ³Ãæ¡£¡£¡£
    /// </summary>
    public void OpenHelpWin()
    {
        SettingWin.OpenDestroyer = true;
        SettingWin.OpenWindow();
    }
}
