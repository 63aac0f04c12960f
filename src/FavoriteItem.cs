/*
 * List row for one saved map coordinate. InitialData stores the PositionMark and shows its type
 * icon, name and coordinates. Every later action works on that stored mark: deleting it after a
 * confirm popup, opening CollectPosWin to edit it, or jumping the global map to it.
 */
using UnityEngine;

public class FavoriteItem : MonoBehaviour
{
    public UISprite marck_icon;
    public UILabel name_label;
    public UILabel pos_label;

    GAMECMD.PositionMark now_data;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void InitialData(GAMECMD.PositionMark data)
    {
        now_data = data;

        // A type outside the three known values keeps the prefab's icon.
        if (data.nType3 == (uint)CMNCMD.CollectType.RES)
        {
            marck_icon.spriteName = "res_active";
        }
        else if (data.nType3 == (uint)CMNCMD.CollectType.FRIEND)
        {
            marck_icon.spriteName = "friend_active";
        }
        else if (data.nType3 == (uint)CMNCMD.CollectType.ENEMY)
        {
            marck_icon.spriteName = "enemy_active";
        }

        name_label.text = DataConvert.BytesToStr(data.szName5);
        pos_label.text = string.Format("[{0},{1}]", data.nPosX1, data.nPosY2);
    }

    void DeletePos()
    {
        string err_desc = U3dCmn.GetWarnErrTipFromMB(97);
        // The deletion itself happens only in SureDeletePos, once the popup is confirmed.
        PopConfirmWin.instance.ShowPopWin(err_desc, SureDeletePos);
    }

    void SureDeletePos(GameObject obj)
    {
        FavoriteManager.instance.DeletePosData(now_data);
    }

    //修改资料
    void ShowInfo()
    {
        GameObject win = CollectPosWin.OpenWindow();

        if (win != null)
        {
            win.GetComponent<CollectPosWin>().InitialModifyData(now_data);
        }
    }

    //地图定位
    void Locate()
    {
        SceneManager.instance.OpenGlobalMapLocation((int)now_data.nPosX1, (int)now_data.nPosY2);
        // Closes the favorites window by message after starting the map jump.
        U3dCmn.SendMessage("Favorite/FavoriteWin", "DismissPanel");
    }
}
