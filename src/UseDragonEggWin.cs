/*
 * Lets the player choose how many dragon eggs to hatch, at a medal price per egg. InitialData
 * reads the per-egg price from the item's ItemStr and caps the count at the smaller of the
 * affordable and the owned egg counts. OnSliderChange and InPutChange keep the slider, the input
 * and the medal label in step within that cap. HatchEgg sends the entered count to
 * DragonTamerManager.
 */
using UnityEngine;
using GAMECMD;

public class UseDragonEggWin : MonoBehaviour {

    public UISprite item_icon;
    public UILabel item_name_label;
    public UILabel item_desc_label;
    public UILabel medal_label;

    public UISlider num_slider;
    public UIInput num_input;

    /// <summary>
    /// Set by InitialData; HatchEgg reads its ExcelID, so InitialData must run first.
    /// </summary>
    ItemInfo now_item;

    /// <summary>
    /// Medals per egg, parsed from the second '*'-separated field of ItemStr's first comma entry.
    /// </summary>
    int price;
    /// <summary>
    /// Upper bound for both the slider and the input; a value of 0 leaves nothing selectable.
    /// </summary>
    int max_num;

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

	// Update is called once per frame
	void Update () {
	
	}

    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("Items/UseDragonEggWin");
        if (obj != null)
        {
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return obj;
    }

    void DismissPanel()
    {

        CommonData.SubDepth(transform.localPosition.z);

        Destroy(gameObject);
    }

    public void InitialData(ItemInfo item_info)
    {
        ItemUnit iu = ItemsManager.instance.GetItem(item_info.ExcelID);
        int have_num = (int)iu.nNum2;

        // Only the first comma-separated entry is read; its fields are split on '*', and the
        // second one is taken as the price.
        string[] entries = item_info.ItemStr.Split(',');
        if (entries.Length > 0)
        {
            string[] fields = entries[0].Split('*');
            uint excel_id = uint.Parse(CommonMB.CheckNullStr(fields[0]));
            price = int.Parse(CommonMB.CheckNullStr(fields[1]));
        }

        now_item = item_info;
        ShopItemInfo shop_info = U3dCmn.GetShopInfo(item_info.ExcelID);

        // A price that is not positive leaves max_num as it was (0 on a fresh window), which
        // avoids dividing by zero.
        if (price > 0)
        {
            max_num = (int)U3dCmn.GetMedalNum() / price;
        }
        // Example: 250 medals at 100 each gives 2, and with only 1 egg owned the cap becomes 1.
        max_num = max_num > have_num ? have_num : max_num;

        num_slider.sliderValue = 0;
        num_input.text = "1";

        item_icon.spriteName = item_info.IconName;
        item_name_label.text = item_info.Name;
        item_desc_label.text = item_info.ItemDesc;
        // This label shows the price first and the held medals second; the change handlers below
        // write the held medals first and the total cost second.
        medal_label.text = price + "/" + U3dCmn.GetMedalNum().ToString();

    }

    void OnSliderChange()
    {
        // Scales the slider's 0–1 range to 0..max_num and truncates, so max_num 5 at 0.5 gives 2.
        // A result of 0 is raised to 1, so the slider never selects 0 through this handler.
        int num = (int)(num_slider.sliderValue * max_num);
        if (num == 0)
        {
            num = 1;
        }
        num_input.text = num.ToString();
        medal_label.text = U3dCmn.GetMedalNum() + "/" + (num * price).ToString();
    }

    void InPutChange()
    {
        // Non-numeric text, or having no selectable eggs, resets the input, the slider and the
        // cost to 0.
        if (!U3dCmn.IsNumeric(num_input.text) || max_num == 0)
        {
            num_input.text = "0";
            num_slider.sliderValue = 0;
            medal_label.text = U3dCmn.GetMedalNum() + "/0";
        }
        else
        {
            int num = int.Parse(num_input.text);

            // Values above the cap are clamped to max_num, and the slider is then set to
            // num/max_num; for example, 3 of 4 gives 0.75.
            if (num > max_num)
            {
                num = max_num;
            }
            float value = (float)num / max_num;
            num_slider.sliderValue = value;

            num_input.text = num.ToString();

            medal_label.text = U3dCmn.GetMedalNum() + "/" + (num * price).ToString();
        }
    }

    public void HatchEgg()
    {
        uint num = 0;
        // Non-numeric or zero input leaves num at 0 and returns without a request. A positive
        // count is sent as the input holds it, and capping happens in InPutChange and
        // OnSliderChange.
        if (U3dCmn.IsNumeric(num_input.text) && (uint.Parse(num_input.text) > 0))
        {
            num = uint.Parse(num_input.text);
        }

        if (num <= 0)
        {
            return;
        }

        DragonTamerManager.Instance.HatchDragonEgg(now_item.ExcelID, num);
    }
}
