/*
 * Drives the alliance resource-request window. OpenWindow loads the prefab, places it at the next
 * UI depth and calls InitialData. InitialData shows the current and next market-level limits, the
 * requests still allowed and the player's four resource stocks, and it resets the picker to iron
 * and zero. The slider and the input both write req_res_num, rounded down to whole thousands and
 * capped at req_max_num, the current level's per-request capacity. RequestAllianceTrade sends the
 * chosen type and amount to MarketManager, and DismissPanel gives the depth back and destroys the
 * window.
 */
using UnityEngine;
using GAMECMD;

public class MarketAllianceRequestWin : MonoBehaviour
{
    public UILabel iron_label;//铁
    public UILabel oil_label;//油
    public UILabel silicon_label;//硅
    public UILabel gold_label;//金
    public UISlider lookingfor_res_slider;//求购资源滑动条
    public UIInput lookingfor_res_input;//求购资源个数
    public UILabel caravan_label;//空闲车队
    public UILabel capacity_label;//单队运载量
    public UILabel now_market_lv_label;//现在集市等级
    public UILabel next_market_lv_label;//下一集市等级
    public UILabel now_max_req_label;//现在单笔最大资源
    public UILabel next_max_req_label;//下一集市单笔最大资源
    public UILabel now_req_num_label;//现在同时求购数量
    public UILabel next_req_num_label;//下一集市同时求购数量
    public UILabel req_num_label;//求购数量

    public CMNCMD.RESOURCE_TYPE lookingfor_res_type;//求购资源类型
    public UILabel lookingfor_res_label;//求购资源类型名字
    public GameObject lookingfor_obj;//求购资源列表

    /// <summary>
    /// This is the amount RequestAllianceTrade sends; the change handlers keep it in step with the
    /// slider and input, and it goes back to 0 whenever the resource type changes.
    /// </summary>
    private uint req_res_num = 0u;//求购资源数量
    private uint req_max_num = 0u;//求购上限
    /// <summary>
    /// True when the next PopLookingFor call should open the resource list. SelectLookingFor also
    /// flips it, so that closing the list there leaves the next toggle opening it again.
    /// </summary>
    private bool pop_lookingfor = true;

    void Awake()
    {
        // Phones and tablets get their own fixed scale, and other devices keep the prefab's scale.
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            this.transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            this.transform.localScale = CommonData.ipadscale;
        }
    }
	void Start () 
    {
	
	}

	void Update () 
    {
	
	}

    /// <summary>
    /// 打开联盟求购界面
    /// </summary>
    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("Market/MarketAllianceRequestWin");
        if (obj != null)
        {
            obj.transform.localPosition = new Vector3(0f, 0f, CommonData.GetDepth());
            obj.GetComponent<MarketAllianceRequestWin>().InitialData();
        }

        return obj;
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitialData()
    {
        uint level = BuildingManager.MarketLevel;
        MarketInfo now_info = MarketManager.Instance.now_market_info;
        MarketInfo next_info = U3dCmn.GetMarketInfo(level+1);
        // When the lookup for level+1 returns a level of zero or less, the next-level column
        // repeats the current values.
        if (next_info.Level <= 0)
        {
            next_info = now_info;
        }
        now_market_lv_label.text = now_info.Level.ToString();
        next_market_lv_label.text = next_info.Level.ToString();
        now_max_req_label.text = U3dCmn.GetNumStr(now_info.AllianceTradeCapacity);
        next_max_req_label.text = U3dCmn.GetNumStr(next_info.AllianceTradeCapacity);
        now_req_num_label.text = U3dCmn.GetNumStr(now_info.AllianceTradeNum);
        next_req_num_label.text = U3dCmn.GetNumStr(next_info.AllianceTradeNum);
        uint last_num = 0u;
        // This check keeps the unsigned subtraction from wrapping. With 5 allowed and 2 done the
        // label shows 3/5; with 5 or more done it stays at 0 and is wrapped in colour markup.
        if (MarketManager.Instance.finish_requst_num < now_info.AllianceTradeNum)
        {
            last_num = now_info.AllianceTradeNum - MarketManager.Instance.finish_requst_num;
        }
        if (last_num == 0)
        {
            req_num_label.text = "[FFFF00]" + last_num + "/" + now_info.AllianceTradeNum + "[-]";
        }
        else
        {
            req_num_label.text = last_num + "/" + now_info.AllianceTradeNum;
        }
        req_max_num = now_info.AllianceTradeCapacity;

        iron_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Iron);
        oil_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Oil);
        silicon_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Silicon);
        gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);

        lookingfor_obj.SetActive(false);
        pop_lookingfor = true;
        lookingfor_res_type = CMNCMD.RESOURCE_TYPE.IRON;
        lookingfor_res_slider.sliderValue = 0f;
        lookingfor_res_input.text = "0";
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    private void DismissPanel()
    {
        // Returns the depth that OpenWindow took from CommonData, using the z value the window was
        // placed at.
        CommonData.SubDepth(transform.localPosition.z);
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// 弹出求购资源列表
    /// </summary>
    private void PopLookingFor()
    {
        if (pop_lookingfor)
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
    /// 选择求购资源
    /// </summary>
    /// <param name="obj"></param>
    private void SelectLookingFor(GameObject obj)
    {
        lookingfor_obj.SetActive(false);
        pop_lookingfor = !pop_lookingfor;
        lookingfor_res_type = U3dCmn.GetResType(obj.name);
        RefreshSelectRes();
    }

    /// <summary>
    /// 刷新当前选择资源
    /// </summary>
    private void RefreshSelectRes()
    {
        lookingfor_res_label.text = U3dCmn.GetResName((uint)lookingfor_res_type);
        RrefreshLookingfor();
    }

    /// <summary>
    /// 求购滑动条改变事件
    /// </summary>
    private void LookingforSliderChange()
    {
        // The slider position scales the per-request cap and is rounded down to thousands; for
        // example, 0.37 × 50000 = 18500 becomes 18000.
        uint num = (uint)(lookingfor_res_slider.sliderValue * req_max_num);
        num = num / 1000 * 1000;
        lookingfor_res_input.text = U3dCmn.GetNumStr(num);
        req_res_num = num;
    }

    /// <summary>
    /// 求购InPut改变事件
    /// </summary>
    private void LookingforInPutChange()
    {
        if (!U3dCmn.IsNumeric(lookingfor_res_input.text))
        {
            lookingfor_res_input.text = "0";
            lookingfor_res_slider.sliderValue = 0;
        }
        else
        {
            // A typed amount gets the same rounding and is then capped. For example, 123456 with a
            // cap of 100000 becomes 123000 and then 100000, which moves the slider to 1.
            uint num = uint.Parse(lookingfor_res_input.text);
            num = num / 1000 * 1000;
            if (num > req_max_num) num = req_max_num;

            float temp = (float)num / (float)req_max_num;
            lookingfor_res_slider.sliderValue = temp;
            lookingfor_res_input.text = U3dCmn.GetNumStr(num);
            req_res_num = num;
        }
    }

    /// <summary>
    /// 刷新求购数值
    /// </summary>
    private void RrefreshLookingfor()
    {
        lookingfor_res_slider.sliderValue = 0f;
        lookingfor_res_input.text = "0";
        req_res_num = 0u;
    }

    /// <summary>
    /// 联盟求购
    /// </summary>
    public void RequestAllianceTrade()
    {
        if (req_res_num <= 0)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(453));//求购数量不能为0
            return;
        }
        MarketManager.Instance.RequestAllianceTrade((uint)lookingfor_res_type, req_res_num);
    }
}
