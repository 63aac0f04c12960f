/*
 * Draws one caravan row in the market trade list as a "from" half and a "to" half. Each half has a
 * head icon, a resource, a caravan count, a countdown label and two progress sliders, one for the
 * outbound march and one for the return. InitialTradeData fills both halves from a
 * ResourceTradingData record, while InitialAllianceTradeData shows only one half, chosen by
 * whether the local account started the alliance trade. Each shown half runs a once-per-second
 * coroutine that reads the stored record and updates the label and slider. When the time runs out,
 * that coroutine asks MarketManager to reload the matching trade list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GAMECMD;

public class CaravanItem : MonoBehaviour
{
    public GameObject from_obj;//from
    public GameObject to_obj;//to
    public UISprite from_head_icon;//from头像
    public UISlider from_go_slider;//from行军去的滑动条
    public UISlider from_back_slider;//from行军回的滑动条
    public GameObject from_go_thumb;//from行军去的滑动条的thumb
    public GameObject from_back_thumb;//from行军回的滑动条的thumb
    public UILabel from_time_label;//from倒计时
    public UISprite from_res_icon;//from资源类型
    public UILabel from_res_num_label;//from资源数量
    public GameObject from_caravan_icon;//from车队icon
    public UILabel from_caravan_label;//from车队数量
    public UILabel from_label;//联盟交易时的名字

    public UISprite to_head_icon;//to头像
    public UISlider to_go_slider;//to行军去的滑动条
    public UISlider to_back_slider;//to行军回的滑动条
    public GameObject to_go_thumb;//to行军去的滑动条的thumb
    public GameObject to_back_thumb;//to行军回的滑动条的thumb
    public UILabel to_time_label;//to倒计时
    public UISprite to_res_icon;//to资源类型
    public UILabel to_res_num_label;//to资源数量
    public GameObject to_caravan_icon;//to车队icon
    public UILabel to_caravan_label;//to车队数量
    public UILabel to_label;//联盟交易时的名字

    /// <summary>
    /// These records are read by the countdown coroutines on every tick, so passing a new record to
    /// an Initial method changes what a running countdown reads.
    /// </summary>
    private ResourceTradingData now_trading_data = new ResourceTradingData();
    private GuildMarketResourceTrade now_alliance_trading_data = new GuildMarketResourceTrade();

	/// <summary>
	/// All four sliders start hidden so that only the one chosen by the march type in an Initial
	/// method becomes visible; a march type other than 1 or 2 leaves both of that side's sliders
	/// hidden.
	/// </summary>
	void Awake () 
    {
        from_go_slider.gameObject.SetActive(false);
        from_back_slider.gameObject.SetActive(false);
        to_go_slider.gameObject.SetActive(false);
        to_back_slider.gameObject.SetActive(false);
	}

	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    /// <summary>
    /// 初始化商队数据
    /// </summary>
    public void InitialTradeData(ResourceTradingData data)
    {
        now_trading_data = data;

        from_head_icon.spriteName = U3dCmn.GetCharSmpIconName((int)data.FromHeadID);
        from_res_icon.spriteName = U3dCmn.GetResIconName(data.FromResType);
        from_res_num_label.text = U3dCmn.GetNumStr(data.FromResNum);
        from_caravan_label.text = data.FromToolNum.ToString();
        // March type 0 hides this whole half and starts no countdown for it.
        if (data.FromMarchType == 0)
        {
            from_obj.SetActive(false);
        }
        else
        {
            from_obj.SetActive(true);
            // Stopping by name before starting keeps a single FromCountdown per row when the row
            // is re-initialised. The string form of StopCoroutine only stops coroutines started by
            // the same string form, which is how they are started here.
            StopCoroutine("FromCountdown");
            StartCoroutine("FromCountdown"); 
        }

        to_head_icon.spriteName = U3dCmn.GetCharSmpIconName((int)data.ToHeadID);
        to_res_icon.spriteName = U3dCmn.GetResIconName(data.ToResType);
        to_res_num_label.text = U3dCmn.GetNumStr(data.ToResNum);
        to_caravan_label.text = data.ToToolNum.ToString();
        if (data.ToMarchType == 0)
        {
            to_obj.SetActive(false);
        }
        else
        {
            to_obj.SetActive(true);
            StopCoroutine("ToCountdown");
            StartCoroutine("ToCountdown"); 
        }
        // Type 1 shows the outbound slider and type 2 the return slider, and the countdown then
        // drives whichever slider matches the same type.
        if (now_trading_data.FromMarchType == 1u)
        {
            from_go_slider.gameObject.SetActive(true);
            from_back_slider.gameObject.SetActive(false);
        }
        else if (now_trading_data.FromMarchType == 2u)
        {
            from_go_slider.gameObject.SetActive(false);
            from_back_slider.gameObject.SetActive(true);
        }

        if (now_trading_data.ToMarchType == 1u)
        {
            to_go_slider.gameObject.SetActive(true);
            to_back_slider.gameObject.SetActive(false);
        }
        else if (now_trading_data.ToMarchType == 2u)
        {
            to_go_slider.gameObject.SetActive(false);
            to_back_slider.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 联盟交易
    /// </summary>
    /// <param name="data"></param>
    public void InitialAllianceTradeData(GuildMarketResourceTrade data)
    {
        now_alliance_trading_data = data;
        // When the local account started the trade, the player's head and cargo go on the "from"
        // half and the other party is shown only by head and name. Otherwise the same layout is
        // mirrored onto the "to" half.
        if (data.nCharID3 == CommonData.player_online_info.AccountID)
        {
            from_head_icon.spriteName = U3dCmn.GetCharSmpIconName((int)data.nHeadID10);
            to_head_icon.spriteName = U3dCmn.GetCharSmpIconName((int)data.nObjHeadID11);

            from_res_num_label.text = U3dCmn.GetNumStr(data.nResNum7);
            from_caravan_label.text = data.nToolNum5.ToString();
            from_res_icon.spriteName = U3dCmn.GetResIconName(data.nResType6);
            to_caravan_label.text = string.Empty;
            to_res_num_label.text = string.Empty;
            to_label.text = DataConvert.BytesToStr(data.Objname13);
            
            // The other party's cargo widgets are hidden because the record carries only one
            // resource type, amount and caravan count.
            to_caravan_icon.SetActive(false);
            to_res_icon.gameObject.SetActive(false);

            from_obj.SetActive(true);
            to_obj.SetActive(false);
            StopCoroutine("AllianceFromCountdown");
            StartCoroutine("AllianceFromCountdown");

            if (now_alliance_trading_data.nMarchType4 == 1u)
            {
                from_go_slider.gameObject.SetActive(true);
                from_back_slider.gameObject.SetActive(false);
            }
            else if (now_alliance_trading_data.nMarchType4 == 2u)
            {
                from_go_slider.gameObject.SetActive(false);
                from_back_slider.gameObject.SetActive(true);
            }
        }
        else
        {
            to_head_icon.spriteName = U3dCmn.GetCharSmpIconName((int)data.nHeadID10);
            from_head_icon.spriteName = U3dCmn.GetCharSmpIconName((int)data.nObjHeadID11);

            to_res_num_label.text = U3dCmn.GetNumStr(data.nResNum7);
            to_caravan_label.text = data.nToolNum5.ToString();
            to_res_icon.spriteName = U3dCmn.GetResIconName(data.nResType6);
            from_caravan_label.text = string.Empty;
            from_res_num_label.text = string.Empty;
            from_label.text = DataConvert.BytesToStr(data.Objname13);

            from_caravan_icon.SetActive(false);
            from_res_icon.gameObject.SetActive(false);

            from_obj.SetActive(false);
            to_obj.SetActive(true);
            StopCoroutine("AllianceToCountdown");
            StartCoroutine("AllianceToCountdown");

            if (now_alliance_trading_data.nMarchType4 == 1u)
            {
                to_go_slider.gameObject.SetActive(true);
                to_back_slider.gameObject.SetActive(false);
            }
            else if (now_alliance_trading_data.nMarchType4 == 2u)
            {
                to_go_slider.gameObject.SetActive(false);
                to_back_slider.gameObject.SetActive(true);
            }
        }
    }

    private void FromSliderChange()
    {
        if (from_go_slider.sliderValue <= 0.085f)
        {
            from_go_thumb.transform.localPosition = new Vector3(38f, 0f, 0f); 
        }
    }

    private void ToSliderChange()
    {
        if (to_go_slider.sliderValue <= 0.085f)
        {
            to_go_thumb.transform.localPosition = new Vector3(38f, 0f, 0f); 
        }
    }

    /// <summary>
    /// Remaining seconds are the end time minus now, and progress is 1 − remaining/total; for
    /// example, a 600 s march with 150 s left gives 0.75. A total of zero leaves progress at 1.
    /// When remaining reaches zero or less, both sliders are filled, the label is cleared and the
    /// ordinary trade list is reloaded.
    /// </summary>
    private IEnumerator FromCountdown()
    {
        from_back_thumb.transform.localPosition = new Vector3(45f, 0f, 0f);
        // Computed once before the loop, so a trade whose end time has already passed goes
        // straight to the completion steps.
        int sec = now_trading_data.FromEndTime - DataConvert.DateTimeToInt(System.DateTime.Now);
        while (sec > 0)
        {
            sec = now_trading_data.FromEndTime - DataConvert.DateTimeToInt(System.DateTime.Now);
            from_time_label.text = (U3dCmn.GetTimeStrFromSec(sec));
            float progress = 1.0f;
            if (now_trading_data.FromTotalTime != 0)
            {
                progress = 1.0f - ((float)sec / (float)now_trading_data.FromTotalTime);
            }
            if (now_trading_data.FromMarchType == 1u)
            {
                from_go_slider.sliderValue = progress;
            }
            else if (now_trading_data.FromMarchType == 2u)
            {
                from_back_slider.sliderValue = progress;
            }
            yield return new WaitForSeconds(1.0f);
        }
        from_go_slider.sliderValue = 1.0f;
        from_back_slider.sliderValue = 1.0f;
        from_time_label.text = string.Empty;
        MarketManager.Instance.GetResourceTradingData();
    }

    private IEnumerator ToCountdown()
    {
        int sec = now_trading_data.ToEndTime - DataConvert.DateTimeToInt(System.DateTime.Now);
        while (sec > 0)
        {
            sec = now_trading_data.ToEndTime - DataConvert.DateTimeToInt(System.DateTime.Now);
            to_time_label.text = (U3dCmn.GetTimeStrFromSec(sec));
            float progress = 1.0f;
            if (now_trading_data.ToTotalTime != 0)
            {
                progress = 1.0f - ((float)sec / (float)now_trading_data.ToTotalTime);
            }
            if (now_trading_data.ToMarchType == 1u)
            {
                to_go_slider.sliderValue = progress;
                // At progress 0.085 or less, the thumb is pinned at local x 38 instead of
                // following the slider.
                if (progress <= 0.085f)
                {
                    to_go_thumb.transform.localPosition = new Vector3(38f, 0f, 0f);
                }
            }
            else if (now_trading_data.ToMarchType == 2u)
            {
                to_back_slider.sliderValue = progress;
                if (progress <= 0.085f)
                {
                    to_back_thumb.transform.localPosition = new Vector3(38f, 0f, 0f);
                }
            }
            yield return new WaitForSeconds(1.0f);
        }
        to_go_slider.sliderValue = 1.0f;
        to_back_slider.sliderValue = 1.0f;
        to_time_label.text = string.Empty;
        MarketManager.Instance.GetResourceTradingData();
    }

    private IEnumerator AllianceFromCountdown()
    {
        from_back_thumb.transform.localPosition = new Vector3(45f, 0f, 0f);
        // nLeftTime8 is used as an end timestamp, and the subtraction is done in uint. Once now
        // passes the end, the result wraps, and in C#'s default unchecked context the cast to int
        // makes it a small negative number, which ends the loop. For example, end 1000 and now
        // 1005 give 4294967291 as uint and −5 as int.
        int sec = (int)(now_alliance_trading_data.nLeftTime8 - (uint)DataConvert.DateTimeToInt(System.DateTime.Now));
        while (sec > 0)
        {
            sec = (int)(now_alliance_trading_data.nLeftTime8 - (uint)DataConvert.DateTimeToInt(System.DateTime.Now));
            from_time_label.text = (U3dCmn.GetTimeStrFromSec(sec));
            float progress = 1.0f;
            if (now_alliance_trading_data.nTotalTime9 != 0)
            {
                progress = 1.0f - ((float)sec / (float)now_alliance_trading_data.nTotalTime9);
            }
            if (now_alliance_trading_data.nMarchType4 == 1u)
            {
                from_go_slider.sliderValue = progress;
            }
            else if (now_alliance_trading_data.nMarchType4 == 2u)
            {
                from_back_slider.sliderValue = progress;
            }
            yield return new WaitForSeconds(1.0f);
        }
        from_go_slider.sliderValue = 1.0f;
        from_back_slider.sliderValue = 1.0f;
        from_time_label.text = string.Empty;
        // Alliance countdowns reload the alliance trade list rather than the ordinary trade list.
        MarketManager.Instance.GetAllianceResourceTradingData();
    }

    private IEnumerator AllianceToCountdown()
    {
        // Uses the same unsigned arithmetic as AllianceFromCountdown, so an end time that has
        // passed also yields a negative count and skips the loop.
        int sec = (int)(now_alliance_trading_data.nLeftTime8 - (uint)DataConvert.DateTimeToInt(System.DateTime.Now));
        while (sec > 0)
        {
            sec = (int)(now_alliance_trading_data.nLeftTime8 - (uint)DataConvert.DateTimeToInt(System.DateTime.Now));
            to_time_label.text = (U3dCmn.GetTimeStrFromSec(sec));
            float progress = 1.0f;
            if (now_alliance_trading_data.nTotalTime9 != 0)
            {
                progress = 1.0f - ((float)sec / (float)now_alliance_trading_data.nTotalTime9);
            }
            if (now_alliance_trading_data.nMarchType4 == 1u)
            {
                to_go_slider.sliderValue = progress;
                if (progress <= 0.085f)
                {
                    to_go_thumb.transform.localPosition = new Vector3(38f, 0f, 0f);
                }
            }
            else if (now_alliance_trading_data.nMarchType4 == 2u)
            {
                to_back_slider.sliderValue = progress;
                if (progress <= 0.085f)
                {
                    to_back_thumb.transform.localPosition = new Vector3(38f, 0f, 0f);
                }
            }
            yield return new WaitForSeconds(1.0f);
        }
        to_go_slider.sliderValue = 1.0f;
        to_back_slider.sliderValue = 1.0f;
        to_time_label.text = string.Empty;
        MarketManager.Instance.GetAllianceResourceTradingData();
    }
}
