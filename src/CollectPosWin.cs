/*
 * Dialog for saving a map coordinate as a named favorite, or for editing one that already exists.
 * OpenWindow instantiates the prefab at the next UI depth. The caller then runs InitialData for a
 * new mark or InitialModifyData for an existing one, and either sets the mode and coordinates that
 * CollectPos later reads. CollectPos checks the name, builds a PositionMark from the inputs and
 * the checked tab, and hands it to FavoriteManager.
 */
using UnityEngine;

public class CollectPosWin : MonoBehaviour
{
    public UILabel pos_label;
    public UIInput name_input;
    public UICheckbox res_tab;
    public UICheckbox friend_tab;
    public UICheckbox enemy_tab;
    /// <summary>
    /// Set by whichever Initial method ran last; only SAVE triggers the duplicate-position check in
    /// CollectPos.
    /// </summary>
    CMNCMD.CollectType now_collect_type;

    uint pos_x;
    uint pos_y;

    void Awake()
    {
        // Scales the dialog per device type; any other device keeps the prefab scale.
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            this.transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            this.transform.localScale = CommonData.ipadscale;
        }
    }

    // Use this for initialization
    void Start () {
		
	}

    public static GameObject OpenWindow()
    {
        GameObject dlg = U3dCmn.GetObjFromPrefab("Favorite/CollectPosWin");
        if (dlg != null)
        {
            // The z value is the depth taken from CommonData.GetDepth; DismissPanel hands that
            // same z back to SubDepth, so the two steps must stay paired.
            dlg.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return dlg;
    }

    //关闭资源面板
    void DismissPanel()
    {   
        CommonData.SubDepth(this.transform.localPosition.z);
        Destroy(this.gameObject);
    }

    public void InitialData(uint PosX, uint PosY, string name)
    {
        now_collect_type = CMNCMD.CollectType.SAVE;

        pos_x = PosX;
        pos_y = PosY;

        pos_label.text = string.Format("[{0},{1}]", PosX, PosY);
        name_input.text = name;
    }

    public void InitialModifyData(GAMECMD.PositionMark mark_data)
    {
        now_collect_type = CMNCMD.CollectType.MODIFY;

        pos_x = mark_data.nPosX1;
        pos_y = mark_data.nPosY2;

        pos_label.text = string.Format("[{0},{1}]", pos_x, pos_y);
        name_input.text = DataConvert.BytesToStr(mark_data.szName5);

        // A type matching none of the three values leaves every tab as the prefab set it.
        if (mark_data.nType3 == (uint)CMNCMD.CollectType.RES)
        {
            res_tab.isChecked = true;
        }
        else if (mark_data.nType3 == (uint)CMNCMD.CollectType.FRIEND)
        {
            friend_tab.isChecked = true;
        }
        else if (mark_data.nType3 == (uint)CMNCMD.CollectType.ENEMY)
        {
            enemy_tab.isChecked = true;
        }
    }

    //收藏坐标
    void CollectPos()
    {
        // Only an exactly empty name is refused; a name of spaces passes.
        if (name_input.text == string.Empty)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(13));
            return;
        }

        // Only new marks are checked for an existing favorite at the same coordinates; edits go
        // straight through.
        if(now_collect_type == CMNCMD.CollectType.SAVE)
        {
            if (FavoriteManager.instance.CheckCollectPos(pos_x, pos_y))
            {
                U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(271));
                return;
            }
        }

        GAMECMD.PositionMark mark = new GAMECMD.PositionMark();

        // If no tab is checked, nType3 keeps the default value of the new PositionMark.
        if (res_tab.isChecked)
        {
            mark.nType3 = (uint)CMNCMD.CollectType.RES;
        }
        else if (friend_tab.isChecked)
        {
            mark.nType3 = (uint)CMNCMD.CollectType.FRIEND;
        }
        else if (enemy_tab.isChecked)
        {
            mark.nType3 = (uint)CMNCMD.CollectType.ENEMY;
        }

        mark.nPosX1 = pos_x;
        mark.nPosY2 = pos_y;
        mark.szName5 = DataConvert.StrToBytes(name_input.text);
        // The length is taken from the encoded byte array, not from the string.
        mark.nLength4 = mark.szName5.Length;
        FavoriteManager.instance.CollectPos(mark);
    }
}
