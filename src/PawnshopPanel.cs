/*
 * Builds the item-related NGUI windows: diamond-paid quantity purchase dialogs, a head-icon
 * picker, a rename dialog, a chest-contents grid, a slot-filtered equipment list and an item
 * detail popup. Most windows follow one cycle: a static OpenWindow instantiates the prefab and
 * places it at the z value from CommonData.GetDepth, the caller fills it through an Initial
 * method, and DismissPanel hands that z back with CommonData.SubDepth before destroying the
 * object. Row components such as ChestItem and EquipItem are cloned into a parent and filled by
 * the window that owns them. Purchases, renames and head changes end in calls to ItemsManager or
 * LimitShopManager, and shared state lives in CommonData and ItemsManager.EquipMap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Quantity purchase dialog for one item, serving either the regular shop or the timed shop;
/// shop_type, price and max_num are set by an Initial method and then drive the slider handler, the
/// input handler, the cost label and BuyMaterial.
/// </summary>
public class BuyEquipMaterialWin : MonoBehaviour
{
    public UISprite item_icon;
    public UILabel item_name_label;
    public UILabel item_desc_label;

    public UILabel diamond_label;
    public UISlider num_slider;
    public UIInput num_input;

    /// <summary>
    /// Set to 1 by InitialShopData and to 2 by InitialLimitShopData; BuyMaterial sends nothing for
    /// any other value.
    /// </summary>
    public uint shop_type;
    private ItemInfo now_item;
    private int price;
    /// <summary>
    /// Largest quantity the player may pick; the slider maps 0..1 onto 0..max_num, and typed input
    /// is clamped to it.
    /// </summary>
    private int max_num;

    void Awake()
    {
        // Only iPhone and iPad get a CommonData scale; other device types keep the prefab scale.
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
        }
    }
    void Update()
    {
    }

    public static GameObject OpenWindow()
    {
        // A null result skips the depth placement and is returned as is, so callers check it
        // before calling an Initial method.
        GameObject go = U3dCmn.GetObjFromPrefab("Items/BuyEquipMaterialWin");
        if (go != null)
        {
            // The window sits at the z depth handed out by CommonData; DismissPanel returns the
            // same value.
            go.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }

        return go;
    }

    void DismissPanel()
    {
        // Reads z before Destroy so the depth counter gets back exactly the value this window
        // took.
        CommonData.SubDepth(transform.localPosition.z);

        GameObject.Destroy(this.gameObject);
    }

    public void InitialShopData(ItemInfo item_info)
    {
        shop_type = 1;
        now_item = item_info;
        ShopItemInfo shop_info = U3dCmn.GetShopInfo(item_info.ExcelID);
        price = (int)shop_info.Price;
        if (price > 0)
        {
            // Integer division of the diamond balance by the unit price: 250 diamonds at price 30
            // gives 8. When price is 0 this step is skipped and max_num is left unchanged.
            max_num = (int)CommonData.player_online_info.Diamond / price;
        }

        // The slider starts at 0 while the input shows 1, so the dialog opens on a single unit.
        num_slider.sliderValue = 0;
        num_input.text = "1";

        item_icon.spriteName = item_info.IconName;
        item_name_label.text = item_info.Name;
        item_desc_label.text = item_info.ItemDesc;

        // Starts as the player's diamond balance; the slider and input handlers overwrite it with
        // quantity times price.
        diamond_label.text = CommonData.player_online_info.Diamond.ToString();
    }

    public void InitialLimitShopData(ItemInfo item_info, GAMECMD.TimedStoreUnit limit_unit, int max)
    {
        shop_type = 2;
        now_item = item_info;
        ShopItemInfo shop_info = U3dCmn.GetShopInfo(item_info.ExcelID);
        // The timed-shop price comes from the store unit rather than from the shop table lookup.
        price = (int)limit_unit.Price8;
        if (price > 0)
        {
            max_num = (int)CommonData.player_online_info.Diamond / price;
        }
        // Caps the affordable count by the caller's limit: 8 affordable with max 5 gives 5.
        max_num = max_num > max ? max : max_num;

        num_slider.sliderValue = 0;
        num_input.text = "1";

        item_icon.spriteName = item_info.IconName;
        item_name_label.text = item_info.Name;
        item_desc_label.text = item_info.ItemDesc;
    }

    void OnSliderChange()
    {
        // Truncates toward zero: slider 0.5 with max_num 7 gives 3.5, shown as 3 and costing 3 *
        // price.
        int show = (int)(num_slider.sliderValue * max_num);
        // A zero result is raised to 1, so the slider never puts 0 in the field, even when max_num
        // is 0.
        show = show == 0 ? 1 : show;
        num_input.text = show.ToString();
        diamond_label.text = (show * price).ToString();
    }

    void InPutChange()
    {
        // Non-numeric text, or nothing affordable, resets the input, the slider and the cost to
        // zero.
        if (!U3dCmn.IsNumeric(num_input.text) || max_num == 0)
        {
            num_input.text = "0";

            num_slider.sliderValue = 0;
            diamond_label.text = "0";
        }
        else
        {
            int in_put = int.Parse(num_input.text);
            // Clamp: with max_num 8, typing 12 becomes 8 and moves the slider to 1.0.
            if (in_put > max_num)
            {
                in_put = max_num;
            }

            float value = (float)in_put;

            // Float division keeps the fraction; 3 of 8 sets the slider to 0.375.
            num_slider.sliderValue = value / max_num;
            // Writes the clamped value back so the field agrees with the slider and the cost.
            num_input.text = in_put.ToString();
            diamond_label.text = (in_put * price).ToString();
        }
    }

    public void BuyMaterial()
    {
        uint buy_num = 0;
        // Accepts only numeric, positive input; otherwise buy_num stays 0 and the method returns
        // without sending a request.
        if (U3dCmn.IsNumeric(num_input.text) && uint.Parse(num_input.text) > 0)
        {
            buy_num = uint.Parse(num_input.text);
        }
        if (buy_num <= 0)
        {
            return;
        }
        // Routes the order by shop_type: the regular shop goes through ItemsManager, the timed
        // shop through LimitShopManager.
        if (shop_type == 1)
        {
            ItemsManager.instance.BuyItem(now_item.ExcelID, buy_num);
        }
        else if (shop_type == 2)
        {
            LimitShopManager.Instance.BuyShopItem(1, now_item.ExcelID, buy_num);
        }
    }
}

/// <summary>
/// Same quantity dialog as BuyEquipMaterialWin, but bound to one shop: the price comes from the
/// shop table and BuyMedal sends every purchase through ItemsManager.BuyItem.
/// </summary>
public class BuyMedalWin : MonoBehaviour
{
    public UISprite item_icon;
    public UILabel item_name_label;
    public UILabel item_desc_label;

    public UILabel diamond_label;
    public UISlider num_slider;
    public UIInput num_input;

    private ItemInfo now_item;
    private int price;
    private int max_num;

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
    void Update()
    {
    }

    public static GameObject OpenWindow()
    {
        GameObject go = U3dCmn.GetObjFromPrefab("Items/BuyMedalWin");
        if (go != null)
        {
            go.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }

        return go;
    }

    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);

        GameObject.Destroy(this.gameObject);
    }

    public void InitialShopData(ItemInfo item_info)
    {
        now_item = item_info;
        ShopItemInfo shop_info = U3dCmn.GetShopInfo(item_info.ExcelID);
        price = (int)shop_info.Price;
        if (price > 0)
        {
            // Affordable count by integer division of the balance by the price; this step is
            // skipped when price is 0.
            max_num = (int)CommonData.player_online_info.Diamond / price;
        }

        num_slider.sliderValue = 0;
        num_input.text = "1";

        item_icon.spriteName = item_info.IconName;
        item_name_label.text = item_info.Name;
        item_desc_label.text = item_info.ItemDesc;

        diamond_label.text = CommonData.player_online_info.Diamond.ToString();
    }

    void OnSliderChange()
    {
        int show = (int)(num_slider.sliderValue * max_num);
        // The slider's floor is one unit, matching the input's initial text.
        show = show == 0 ? 1 : show;
        num_input.text = show.ToString();
        diamond_label.text = (show * price).ToString();
    }

    void InPutChange()
    {
        if (!U3dCmn.IsNumeric(num_input.text) || max_num == 0)
        {
            num_input.text = "0";

            num_slider.sliderValue = 0;
            diamond_label.text = "0";
        }
        else
        {
            int in_put = int.Parse(num_input.text);
            if (in_put > max_num)
            {
                in_put = max_num;
            }

            float value = (float)in_put;

            // Places the slider at the clamped count's share of max_num.
            num_slider.sliderValue = value / max_num;
            num_input.text = in_put.ToString();
            diamond_label.text = (in_put * price).ToString();
        }
    }

    public void BuyMedal()
    {
        uint buy_num = 0;
        // Zero or non-numeric input leaves buy_num at 0, and nothing is bought.
        if (U3dCmn.IsNumeric(num_input.text) && uint.Parse(num_input.text) > 0)
        {
            buy_num = uint.Parse(num_input.text);
        }
        if (buy_num <= 0)
        {
            return;
        }

        ItemsManager.instance.BuyItem(now_item.ExcelID, buy_num);
    }
}

/// <summary>
/// Head-icon picker: shows four heads in a row, tracks the clicked one in select_head_icon and
/// sends its number to ItemsManager.
/// </summary>
public class ChangeHeadWin : MonoBehaviour
{
    public GameObject head_obj;
    public GameObject head_icon;
    /// <summary>
    /// Defaults to the first head; ChangeHead reads this object's name to get the icon number.
    /// </summary>
    private GameObject select_head_icon;
    private List<GameObject> HeadObjList = new List<GameObject>();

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
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static GameObject OpenWindow()
    {
        GameObject go = U3dCmn.GetObjFromPrefab("Items/ChangeHeadWin");
        if (go != null)
        {
            go.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());

            // This window fills itself on open, so callers need no extra Initial call.
            go.GetComponent<ChangeHeadWin>().InitialData();
        }
        return go;
    }

    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);

        GameObject.Destroy(this.gameObject);
    }

    public void InitialData()
    {
        HeadObjList.Clear();
        for (int i = 0; i < 4; i++)
        {
            GameObject obj = NGUITools.AddChild(head_obj, head_icon);
            // Heads are spaced 70 units apart: x = 0, 70, 140, 210.
            obj.transform.localPosition = new Vector3(i * 70, 0, 0);
            // The name encodes the head number (head1..head4) and ChangeHead parses it back, so
            // the prefix and numbering must stay in step with it.
            obj.name = "head" + (i + 1);
            obj.GetComponentInChildren<UISprite>().spriteName = "head" + (i + 1);
            if (i == 0)
            {
                select_head_icon = obj;
            }
            else
            {
                // Only the first head keeps its SelectBg highlight visible.
                U3dCmn.GetChildObjByName(obj, "SelectBg").gameObject.SetActive(false);
            }
            
            // Removing before adding keeps a single ShowDetail subscription if the handler was
            // already attached.
            UIEventListener.Get(obj).onClick -= ShowDetail;
            UIEventListener.Get(obj).onClick += ShowDetail;
            HeadObjList.Add(obj);
        }
    }

    void ShowDetail(GameObject obj)
    {
        // Hides every highlight and then shows only the clicked one, so exactly one head appears
        // selected.
        for (int i = 0; i < HeadObjList.Count; i++)
        {
            U3dCmn.GetChildObjByName(HeadObjList[i], "SelectBg").SetActive(false);
        }
        select_head_icon = obj;
        U3dCmn.GetChildObjByName(select_head_icon, "SelectBg").SetActive(true);
    }

    void ChangeHead()
    {
        string obj_name = select_head_icon.name;
        string s = "head";
        // Strips the head prefix: head3 leaves 3, which uint.Parse turns into icon_id 3.
        string value = obj_name.Substring(s.Length, obj_name.Length - s.Length);
        uint icon_id = uint.Parse(value);

        ItemsManager.instance.UseChangeHeadItem(icon_id);
    }
}

/// <summary>
/// Rename dialog for either the character or the guild; an Initial method picks the item and the
/// title, and UseItem checks the text before sending the rename.
/// </summary>
public class ChangeNameWin : MonoBehaviour
{
    public UISprite item_icon;
    public UILabel item_name_label;
    public UILabel item_desc_label;
    public UILabel have_num_label;
    public UIImageButton use_btn;

    public UILabel title_label;
    public UIInput new_name_input;

    /// <summary>
    /// Set by InitialCharData or InitialGuildData; UseItem sends nothing unless it matches one of
    /// the two rename items.
    /// </summary>
    private CMNCMD.ItemExcelID now_excelid;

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
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static GameObject OpenWindow()
    {
        GameObject go = U3dCmn.GetObjFromPrefab("Items/ChangeNameWin");
        if (go != null)
        {
            go.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return go;
    }

    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);

        GameObject.Destroy(this.gameObject);
    }

    public void InitialCharData()
    {
        now_excelid = CMNCMD.ItemExcelID.MODIFY_CHAR_NAME;
        title_label.text = U3dCmn.GetWarnErrTipFromMB(253);
        ItemInfo item_info = U3dCmn.GetItemInfo((uint)CMNCMD.ItemExcelID.MODIFY_CHAR_NAME);
        item_icon.spriteName = item_info.IconName;
        item_name_label.text = item_info.Name;
        item_desc_label.text = item_info.ItemDesc;
        // nNum2 is read as the held count and is formatted into the label text.
        uint have_num = ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.MODIFY_CHAR_NAME).nNum2;
        have_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), have_num);
        // With none held, the use button is hidden, so UseItem cannot be triggered from it.
        if (have_num <= 0)
        {
            use_btn.gameObject.SetActive(false);
        }
    }

    public void InitialGuildData()
    {
        now_excelid = CMNCMD.ItemExcelID.MODIFY_GUILD_NAME;
        title_label.text = U3dCmn.GetWarnErrTipFromMB(254);
        ItemInfo item_info = U3dCmn.GetItemInfo((uint)CMNCMD.ItemExcelID.MODIFY_GUILD_NAME);
        item_icon.spriteName = item_info.IconName;
        item_name_label.text = item_info.Name;
        item_desc_label.text = item_info.ItemDesc;
        uint have_num = ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.MODIFY_GUILD_NAME).nNum2;
        have_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), have_num);
        if (have_num <= 0)
        {
            use_btn.gameObject.SetActive(false);
        }
    }

    public void UseItem()
    {
        string name = new_name_input.text;
        // Length is measured in bytes from DataConvert.StrToBytes, not in characters.
        byte[] nameLengthCheck = DataConvert.StrToBytes(name);
        //check new name for bad key words
        if(U3dCmn.IsContainBadName(name)){
            U3dCmn.ShowWarnWindow( U3dCmn.GetWarnErrTipFromMB(113) );
            return;
        }
            
        // Names over 32 bytes are rejected with a warning before any request is sent; the bad-word
        // check runs first.
        if (nameLengthCheck.Length > 32)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(11));
            return;
        }
        // 1 selects the character rename and 2 the guild rename in UseModifyNameItem.
        if (now_excelid == CMNCMD.ItemExcelID.MODIFY_CHAR_NAME)
        {
            ItemsManager.instance.UseModifyNameItem(1, name);
        }
        else if (now_excelid == CMNCMD.ItemExcelID.MODIFY_GUILD_NAME)
        {
            ItemsManager.instance.UseModifyNameItem(2, name);
        }
    }
}

/// <summary>
/// Shows a chest's icon, name, text and a two-column grid of its contents, parsed from ItemStr in a
/// layout chosen by UseType.
/// </summary>
public class ChestInfoWin : MonoBehaviour
{
    public UISprite chest_icon;
    public UILabel chest_name;
    public UILabel chest_content;

    public GameObject item_root;
    public GameObject chest_item;

    /// <summary>
    /// Cells per row: cell i goes to x = (i % 2) * 140 and y = -(i / 2) * 58, so Pos3 sits at (140,
    /// -58).
    /// </summary>
    private const int MAX_COLUMN = 2;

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
    void Update()
    {
    }

    public static GameObject OpenWindow()
    {
        GameObject go = U3dCmn.GetObjFromPrefab("Items/ChestInfoWin");
        if (go != null)
        {
            go.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }

        return go;
    }

    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);

        GameObject.Destroy(this.gameObject);
    }

    public void InitialData(ItemInfo chest_info)
    {
        chest_icon.spriteName = chest_info.IconName;
        chest_name.text = chest_info.Name;
        chest_content.text = chest_info.ItemDesc;
        // Only ShowType 4 builds a grid; other ShowType values, and UseType values not handled
        // below, show just the icon, the name and the text.
        if (chest_info.ShowType == 4)
        {
            if (chest_info.UseType == 4)
            {
                // Format is id*num*id*num...; integer division drops a trailing unpaired field, so
                // five fields give two cells.
                string[] item_arr = chest_info.ItemStr.Split('*');
                int pos_count = item_arr.Length / 2;
                for (int i = 0; i < pos_count; i++)
                {
                    // Each field must parse as uint; uint.Parse throws FormatException otherwise.
                    uint item_id = uint.Parse(U3dCmn.CheckNullStr(item_arr[i * 2]));
                    uint item_num = uint.Parse(U3dCmn.CheckNullStr(item_arr[i * 2 + 1]));

                    string obj_name = string.Format("Pos{0}", i);
                    GameObject go = NGUITools.AddChild(item_root, chest_item);
                    go.name = obj_name;
                    int column = i / MAX_COLUMN;
                    int row = i % MAX_COLUMN;
                    go.transform.localPosition = new Vector3(row * 140, -column * 58, 0);

                    go.GetComponent<ChestItem>().InitialData(item_id, item_num);
                }
            }
            else if (chest_info.UseType == 9)
            {
                // This layout needs exactly two comma-separated groups; any other count leaves the
                // grid empty.
                string[] total_prob = chest_info.ItemStr.Split(',');
                // locate runs across both groups, so the second group's cells continue the grid
                // after the first group's cells.
                int locate = 0;
                if (total_prob.Length == 2)
                {
                    string[] item_arr = total_prob[0].Split('*');
                    // First group: type*id*num triples, shown without the random marker.
                    int pos_count = item_arr.Length / 3;
                    for (int i = 0; i < pos_count; i++)
                    {
                        uint item_type = uint.Parse(U3dCmn.CheckNullStr(item_arr[i * 3]));
                        uint item_id = uint.Parse(U3dCmn.CheckNullStr(item_arr[i * 3 + 1]));
                        uint item_num = uint.Parse(U3dCmn.CheckNullStr(item_arr[i * 3 + 2]));

                        string obj_name = string.Format("Pos{0}", locate);
                        GameObject go = NGUITools.AddChild(item_root, chest_item);
                        go.name = obj_name;
                        int column = locate / MAX_COLUMN;
                        int row = locate % MAX_COLUMN;
                        go.transform.localPosition = new Vector3(row * 140, -column * 58, 0);

                        go.GetComponent<ChestItem>().InitialRandomChestData(item_type, item_id, item_num, false);
                        locate++;
                    }

                    item_arr = total_prob[1].Split('*');
                    // Second group: four fields per entry; the first field of each four is not
                    // read, and the rest are type, id and num, shown with the random marker.
                    pos_count = item_arr.Length / 4;
                    for (int i = 0; i < pos_count; i++)
                    {
                        uint item_type = uint.Parse(U3dCmn.CheckNullStr(item_arr[i * 4 + 1]));
                        uint item_id = uint.Parse(U3dCmn.CheckNullStr(item_arr[i * 4 + 2]));
                        uint item_num = uint.Parse(U3dCmn.CheckNullStr(item_arr[i * 4 + 3]));

                        string obj_name = string.Format("Pos{0}", locate);
                        GameObject go = NGUITools.AddChild(item_root, chest_item);
                        go.name = obj_name;
                        int column = locate / MAX_COLUMN;
                        int row = locate % MAX_COLUMN;
                        go.transform.localPosition = new Vector3(row * 140, -column * 58, 0);

                        go.GetComponent<ChestItem>().InitialRandomChestData(item_type, item_id, item_num, true);
                        locate++;
                    }
                }
            }
            else if (chest_info.UseType == 2)
            {
                // Same id*num pair layout as UseType 4.
                string[] item_arr = chest_info.ItemStr.Split('*');
                int pos_count = item_arr.Length / 2;
                for (int i = 0; i < pos_count; i++)
                {
                    uint item_id = uint.Parse(U3dCmn.CheckNullStr(item_arr[i * 2]));
                    uint item_num = uint.Parse(U3dCmn.CheckNullStr(item_arr[i * 2 + 1]));

                    string obj_name = string.Format("Pos{0}", i);
                    GameObject go = NGUITools.AddChild(item_root, chest_item);
                    go.name = obj_name;
                    int column = i / MAX_COLUMN;
                    int row = i % MAX_COLUMN;
                    go.transform.localPosition = new Vector3(row * 140, -column * 58, 0);

                    go.GetComponent<ChestItem>().InitialData(item_id, item_num);
                }
            }
            else if (chest_info.UseType == 10)
            {
                // Triples of soldier id*level*count, looked up in the soldier table instead of the
                // item table.
                string[] item_arr = chest_info.ItemStr.Split('*');
                int pos_count = item_arr.Length / 3;
                for (int i = 0; i < pos_count; i++)
                {
                    uint soldier_id = uint.Parse(U3dCmn.CheckNullStr(item_arr[i * 3]));
                    uint level = uint.Parse(U3dCmn.CheckNullStr(item_arr[i * 3 + 1]));
                    uint item_num = uint.Parse(U3dCmn.CheckNullStr(item_arr[i * 3 + 2]));

                    string obj_name = string.Format("Pos{0}", i);
                    GameObject go = NGUITools.AddChild(item_root, chest_item);
                    go.name = obj_name;
                    int column = i / MAX_COLUMN;
                    int row = i % MAX_COLUMN;
                    go.transform.localPosition = new Vector3(row * 140, -column * 58, 0);

                    go.GetComponent<ChestItem>().InitialArmyChestData(soldier_id, level, item_num);
                }
            }
        }
    }
}

/// <summary>
/// One grid cell of ChestInfoWin; each Initial method fills the icon, the name and an x-prefixed
/// count, and sets the random marker.
/// </summary>
public class ChestItem : MonoBehaviour
{
    public UISprite item_icon;
    public UILabel name_label;
    public UILabel num_label;
    public GameObject random_icon;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitialData(uint excel_id, uint num)
    {
        ItemInfo item_info = U3dCmn.GetItemDetailByID(excel_id);

        item_icon.spriteName = item_info.IconName;
        name_label.text = item_info.Name;
        num_label.text = "x" + U3dCmn.GetNumStr(num);
        // Fixed contents never show the random marker.
        random_icon.SetActive(false);
    }

    public void InitialRandomChestData(uint item_type, uint excel_id, uint num, bool random)
    {
        ItemInfo item_info = U3dCmn.GetItemDetailByID(item_type, excel_id);

        item_icon.spriteName = item_info.IconName;
        name_label.text = item_info.Name;
        num_label.text = "x" + U3dCmn.GetNumStr(num);
        // Within ChestInfoWin, random is true only for entries from the second group of UseType 9.
        if (random)
        {
            random_icon.SetActive(true);
        }
        else
        {
            random_icon.SetActive(false);
        }
    }

    public void InitialArmyChestData(uint soldier_id, uint level, uint num)
    {
        // The soldier's name and icon are looked up by both id and level.
        SoldierMBInfo soldier_info = U3dCmn.GetSoldierInfoFromMb((int)soldier_id, (int)level);

        item_icon.spriteName = U3dCmn.GetIconFromSoldierID((int)soldier_id, (int)level);
        name_label.text = soldier_info.Name;
        num_label.text = "x" + U3dCmn.GetNumStr(num);
        random_icon.SetActive(false);
    }
}

/// <summary>
/// One row of EquipPanel for an owned equipment unit: name, icon, up to four property slots and a
/// button that opens EquipInfoWin.
/// </summary>
public class EquipItem : MonoBehaviour
{
    public UISprite item_icon;
    public UILabel title_label;
    public GameObject property_obj;
    public UIImageButton info_btn;

    /// <summary>
    /// Kept so OpenEquipInfoWin can pass the same unit on.
    /// </summary>
    private GAMECMD.EquipUnit now_unit;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitialData(GAMECMD.EquipUnit unit)
    {
        now_unit = unit;

        // Stats come from the id and level, while the icon comes from the description looked up by
        // id alone.
        EquipInfo info = U3dCmn.GetEquipInfo(unit.nExcelID2, unit.nLevel3);
        EquipDescInfo desc = U3dCmn.GetEquipDesc(unit.nExcelID2);

        title_label.text = info.Name;
        item_icon.spriteName = desc.IconName;

        List<CMNCMD.PropertyIconInfo> valid_property = U3dCmn.GetEquipValidProperty(info);
        int locate = 0;
        // Fills Property1, Property2, ... in order; a child name that is not found is skipped but
        // still counted in locate.
        for (int i = 0, max = valid_property.Count; i < max; i++)
        {
            GameObject go_property = U3dCmn.GetChildObjByName(property_obj, "Property" + (i + 1));
            if (go_property != null)
            {
                go_property.GetComponentInChildren<UISprite>().spriteName = valid_property[i].icon_name;
                // Shows the value with a plus sign, for example +15.
                go_property.GetComponentInChildren<UILabel>().text = "+" + valid_property[i].num;
            }
            locate++;
        }
        // Hides the unused slots up to Property4: with two valid properties, Property3 and
        // Property4 are hidden.
        for (; locate < 4; locate++)
        {
            GameObject go_property = U3dCmn.GetChildObjByName(property_obj, "Property" + (locate + 1));
            if (go_property != null)
            {
                go_property.SetActive(false);
            }
        }
    }

    public void OpenEquipInfoWin()
    {
        GameObject obj = EquipInfoWin.OpenWindow();
        if (obj != null)
        {
            obj.GetComponent<EquipInfoWin>().InitialData(now_unit);
        }
    }
}

/// <summary>
/// Equipment list with five tabs; the checked tab picks a slot number, and RefreshData rebuilds the
/// grid with matching units from ItemsManager.EquipMap.
/// </summary>
public class EquipPanel : MonoBehaviour
{
    public UICheckbox all_tab;
    public UICheckbox plane_tab;
    public UICheckbox radar_tab;
    public UICheckbox fire_control_tab;
    public UICheckbox reactor_tab;
    public GameObject equip_item;
    public UIDraggablePanel equip_panel;
    public UIGrid equip_grid;

    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitialData()
    {
        ChangePanel();
    }

    public void ChangePanel()
    {
        RefreshData();
        // Resets the drag position after the rebuild so the new list starts in view.
        equip_panel.ResetPosition();
    }

    public void RefreshData()
    {
        int equip_slot = 0;
        // Every tab label is first set to cyan, and then only the checked tab's label is turned
        // white.
        all_tab.GetComponentInChildren<UILabel>().color = new Color(0, 1, 1);
        reactor_tab.GetComponentInChildren<UILabel>().color = new Color(0, 1, 1);
        plane_tab.GetComponentInChildren<UILabel>().color = new Color(0, 1, 1);
        radar_tab.GetComponentInChildren<UILabel>().color = new Color(0, 1, 1);
        fire_control_tab.GetComponentInChildren<UILabel>().color = new Color(0, 1, 1);
        // Tab to slot: all 0, plane 1, radar 2, fire control 3, reactor 4; if no tab is checked,
        // equip_slot stays 0 and every unit is listed.
        if (all_tab.isChecked)
        {
            all_tab.GetComponentInChildren<UILabel>().color = new Color(1, 1, 1);
            equip_slot = 0;
        }
        else if (reactor_tab.isChecked)
        {
            reactor_tab.GetComponentInChildren<UILabel>().color = new Color(1, 1, 1);
            equip_slot = 4;
        }
        else if (plane_tab.isChecked)
        {
            plane_tab.GetComponentInChildren<UILabel>().color = new Color(1, 1, 1);
            equip_slot = 1;
        }
        else if (radar_tab.isChecked)
        {
            radar_tab.GetComponentInChildren<UILabel>().color = new Color(1, 1, 1);
            equip_slot = 2;
        }
        else if (fire_control_tab.isChecked)
        {
            fire_control_tab.GetComponentInChildren<UILabel>().color = new Color(1, 1, 1);
            equip_slot = 3;
        }

        // Removes the previous rows before building the new ones.
        U3dCmn.DeleteChildObj(equip_grid.gameObject);
        int locate = 0;

        //为了让装备根据装备和等级排序
        ArrayList equip_id = new ArrayList(ItemsManager.EquipMap.Keys);
        // Sorting the copied key list reorders only the keys; EquipMap itself is not modified.
        EquipCompare compare = new EquipCompare();
        equip_id.Sort(compare);
        for (int i = 0, max = equip_id.Count; i < max; i++)
        {
            GAMECMD.EquipUnit unit = (GAMECMD.EquipUnit)ItemsManager.EquipMap[equip_id[i]];

            // Slot 0 matches every unit; any other value lists only the units whose Slot equals
            // it.
            if ((long)U3dCmn.GetEquipInfo(unit.nExcelID2, unit.nLevel3).Slot == equip_slot || equip_slot == 0)
            {
                // Zero-padded names item00, item01, ... keep name order equal to list order up to
                // item99.
                string obj_name = string.Format("item{0:D2}", locate);
                GameObject go = NGUITools.AddChild(equip_grid.gameObject, equip_item);
                go.name = obj_name;

                go.GetComponent<EquipItem>().InitialData(unit);
                locate++;
            }
        }

        // Lays out the freshly added children.
        equip_grid.Reposition();
    }
}

/// <summary>
/// Orders equipment keys for EquipPanel: higher nExcelID2 first, and for equal ids higher nLevel3
/// first.
/// </summary>
public class EquipCompare:MonoBehaviour,IComparer{
    public int Compare(object objX, object objY)
    {
        // Keys must be boxed ulong values present in EquipMap; another key type makes the cast
        // throw.
        ulong x = (ulong)objX;
        ulong y = (ulong)objY;
        int result = 0;
        GAMECMD.EquipUnit equip1 = (GAMECMD.EquipUnit)ItemsManager.EquipMap[x];
        GAMECMD.EquipUnit equip2 = (GAMECMD.EquipUnit)ItemsManager.EquipMap[y];

        if (equip1.nExcelID2 > equip2.nExcelID2)
        {
            result = -1;
        }
        else if (equip1.nExcelID2 < equip2.nExcelID2)
        {
            result = 1;
        }
        else
        {
            // Tie on id: for levels 2 and 4 of the same id, the result is 1, which places the
            // level 4 unit first.
            if (equip1.nLevel3 > equip2.nLevel3)
            {
                result = -1;
            }
            else if (equip1.nLevel3 < equip2.nLevel3)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
        }
        return result;
    }
}

/// <summary>
/// Popup with an item's icon, name and description that animates in and out with a position tween
/// and a scale tween, instead of using the depth counter.
/// </summary>
public class ItemInfoWin : MonoBehaviour
{
    public TweenPosition tween_position;
    public TweenScale tween_scale;
    public UISprite item_icon;
    public UILabel name_label;
    public UILabel desc_label;
    /// <summary>
    /// Toggled by DestroyWin; the object is destroyed only when a call leaves it false.
    /// </summary>
    public bool open_win;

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
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public static GameObject OpenWindow()
    {
        GameObject go = U3dCmn.GetObjFromPrefab("Items/ItemInfoWin");
        if (go != null)
        {
            // Plays both tweens forward on open; unlike the other windows, no depth is assigned
            // here.
            go.GetComponent<ItemInfoWin>().tween_position.Play(true);
            go.GetComponent<ItemInfoWin>().tween_scale.Play(true);
        }

        return go;
    }

    void DismissPanel()
    {
        // Reverses the tweens; destroying the object is left to DestroyWin.
        this.tween_position.Play(false);
        this.tween_scale.Play(false);
    }

    void DestroyWin()
    {
        // With open_win starting false, the first call sets it true and keeps the window, and the
        // second call sets it false and destroys it.
        open_win = !open_win;
        if (!open_win)
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    public void InitialData(uint excel_id)
    {
        // Looks the item up by its id alone, unlike the typed lookup ChestItem uses for random
        // chests.
        ItemInfo item_info = U3dCmn.GetItemDetailByID(excel_id);

        item_icon.spriteName = item_info.IconName;
        name_label.text = item_info.Name;
        desc_label.text = item_info.ItemDesc;
    }
}
