/*
 * Shows a popup for relocating the player's city to the coordinates typed into two labels, by
 * spending a locate-move item or by buying one with diamonds when none is held. OpenWindow creates
 * the prefab at the next UI depth and calls InitialLocateMoveData. That method shows either the
 * use button or the buy-and-use button, depending on the held count. MoveCity and BuyUseItem each
 * raise a confirmation popup whose callback parses X and Y and sends the use request. DismissPanel
 * hands the depth back and destroys the window.
 */
using UnityEngine;

public class MoveCityWin : MonoBehaviour
{
    public UILabel title_label;
    public UISprite item_icon;
    public UILabel item_name_label;
    public UILabel item_desc_label;

    public UILabel have_num_label;
    public UILabel need_num_label;

    public GameObject use_btn;
    public GameObject buy_use_btn;
    public UILabel price_label;

    public UILabel xPosCol;
    public UILabel yPosCol;

    /// <summary>
    /// Only iPhone and iPad get a scale here; any other device type keeps the prefab's own scale.
    /// </summary>
    void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            this.transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            this.transform.localScale = CommonData.ipadscale;
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("WorldMap/MoveCityWin");
        if (obj != null)
        {
            // The z depth taken here is the value DismissPanel later passes to
            // CommonData.SubDepth, so the window must keep this z while it is open.
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
            if (obj != null)
            {
                obj.GetComponent<MoveCityWin>().InitialLocateMoveData();
            }
        }

        return obj;
    }

    public void InitialLocateMoveData()
    {
        title_label.text = U3dCmn.GetWarnErrTipFromMB(251);
        ItemInfo item_info = U3dCmn.GetItemInfo((uint)CMNCMD.ItemExcelID.LOCATE_MOVE_CITY);
        item_icon.spriteName = item_info.IconName;
        item_name_label.text = item_info.Name;
        item_desc_label.text = item_info.ItemDesc;

        uint have_num = ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.LOCATE_MOVE_CITY).nNum2;
        GAMECMD.SkillUnit skill = SkillManager.instance.GetSkillInfo(100);
        // The required count is fixed at 1, so only a held count of zero takes the buy path; for
        // example, have_num 0 shows a red 0, hides the use button and fills in the shop price.
        uint skill_need = 1;
        if (have_num >= skill_need)
        {
            have_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), have_num);
            this.use_btn.SetActive(true);
            this.buy_use_btn.SetActive(false);
        }
        else
        {
            // The NGUI color tags render just the number in red inside the formatted message.
            have_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), "[ff0000]" + have_num + "[-]");
            this.use_btn.SetActive(false);
            this.buy_use_btn.SetActive(true);
            this.price_label.text = U3dCmn.GetShopInfo(item_info.ExcelID).Price + "";
        }
        need_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(224), skill_need);
    }

    private void DismissPanel()
    {
        // The depth is released before Destroy because the z position is read from this object's
        // transform.
        CommonData.SubDepth(this.transform.localPosition.z);
        Destroy(this.gameObject);
    } 

    private void MoveCity()
    {
        string text = U3dCmn.GetWarnErrTipFromMB(475);
        PopConfirmWin.instance.ShowPopWin(text, SureMoveCity);
    }

    public void SureMoveCity(GameObject obj)
    {
        // If xPosCol is unassigned, -1 stays as the coordinate, and the uint cast in the request
        // turns it into uint.MaxValue.
        int xPos = -1;
        if (xPosCol != null)
        {
            string strPos = xPosCol.text;
            // Text that is not an integer ends the method quietly, and no request is sent.
            if (int.TryParse(strPos, out xPos) == false)
            {
                return;
            }
        }

        int yPos = -1;
        if (yPosCol != null)
        {
            string strPos = yPosCol.text;
            if (int.TryParse(strPos, out yPos) == false)
            {
                return;
            }
        }

        // The last argument is 0 for spending a held item; the buy-and-use path passes 1.
        ItemsManager.instance.UseLocateMoveItem((uint)CMNCMD.ItemExcelID.LOCATE_MOVE_CITY, (uint)xPos, (uint)yPos, 0); 
    }

    public void BuyUseItem()
    {
        string text = U3dCmn.GetWarnErrTipFromMB(475);
        PopConfirmWin.instance.ShowPopWin(text, SureBuyUseMoveCity);
    }

    public void SureBuyUseMoveCity(GameObject obj)
    {
        // The price is checked against the diamond balance before the coordinates are parsed; for
        // example, a price of 100 with 80 diamonds opens the recharge prompt and stops.
        uint price = U3dCmn.GetShopInfo((uint)CMNCMD.ItemExcelID.LOCATE_MOVE_CITY).Price;
        if (price > CommonData.player_online_info.Diamond)
        {
            U3dCmn.ShowRechargePromptWindow();
            return;
        }

        int xPos = -1;
        if (xPosCol != null)
        {
            string strPos = xPosCol.text;
            if (int.TryParse(strPos, out xPos) == false)
            {
                return;
            }
        }

        int yPos = -1;
        if (yPosCol != null)
        {
            string strPos = yPosCol.text;
            if (int.TryParse(strPos, out yPos) == false)
            {
                return;
            }
        }

        ItemsManager.instance.UseLocateMoveItem((uint)CMNCMD.ItemExcelID.LOCATE_MOVE_CITY, (uint)xPos, (uint)yPos, 1); 
    }
}
