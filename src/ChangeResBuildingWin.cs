/*
 * Lets the player switch a resource building to another resource type for gems. InitialData prices
 * the change by level and adds one selectable item for each of the types 100–102 except the
 * current one, selecting the first item. Clicks on an item move the highlight through ShowDetail.
 * ChangeResType asks for confirmation, and the callback reads the type back from the selected
 * item's name and sends it with the building id.
 */
using UnityEngine;

public class ChangeResBuildingWin : MonoBehaviour {

    public GameObject res_obj;
    public GameObject res_item;

    public UILabel spend_gem_label;

    private System.Collections.Generic.List<GameObject> ResObjList = new System.Collections.Generic.List<GameObject>();
    private GameObject select_item;

    /// <summary>
    /// The gem price, set in InitialData and shown again in the confirm text.
    /// </summary>
    private uint spend_gem;

    private uint now_auto_id;

    // Use this for initialization
    void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE) {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD) {
            transform.localScale = CommonData.ipadscale;
        }
    }

    void Start() {
    }

    void Update() {
    }

    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("Building/ChangeResBuildingWin");
        if (obj != null) {
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return obj;
    }

    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }
    
    public void InitialData(uint auto_id, uint level, int type)
    {
        now_auto_id = auto_id;

        spend_gem = U3dCmn.GetChangeResPrice(level);//pay number
        spend_gem_label.text =   spend_gem.ToString();
        ResObjList.Clear();
        int count = 0;
        // For current type 101, this adds "item100" at x 0 and "item102" at x 100.
        for (int i = 0; i < 3; i++) {
            int res_type = 100 + i;
            if (type == res_type) {
                continue;
            }
            GameObject obj = NGUITools.AddChild(res_obj, res_item);
            obj.transform.localPosition = new Vector3(count*100, 0, 0);
            obj.name = "item" + res_type;
            obj.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetBuildingIcon(res_type);
            // The first item added is the default choice; every other item hides its SelectBg.
            if (count == 0) {
                select_item = obj;
            }
            else {
                U3dCmn.GetChildObjByName(obj.gameObject, "SelectBg").gameObject.SetActive(false);
            }
            // The handler is removed before it is added, so one item never holds the same handler
            // twice.
            UIEventListener.Get(obj).onClick -= ShowDetail;
            UIEventListener.Get(obj).onClick += ShowDetail;
            ResObjList.Add(obj);
            count++;
        }
    }

    void ShowDetail(GameObject obj)
    {
        // Every highlight is cleared before the clicked item's is shown, so only one item is
        // marked at a time.
        for (int i = 0; i < ResObjList.Count; i++)
        {
            U3dCmn.GetChildObjByName(ResObjList[i].gameObject, "SelectBg").SetActive(false);
        }
        select_item = obj;
        U3dCmn.GetChildObjByName(select_item.gameObject, "SelectBg").SetActive(true);
        
    }

    public void ChangeResType()
    {
        string warn_str = string.Format(U3dCmn.GetWarnErrTipFromMB(398), spend_gem);

        PopConfirmWin.instance.ShowPopWin(warn_str, SureChangeResType);
    }

    void SureChangeResType(GameObject obj)
    {
        string item_name = select_item.name;
        string other_str = "item";
        // The type is parsed from the item name set in InitialData: "item102" gives 102. Renaming
        // the items would break this parse.
        string str_num = item_name.Substring(other_str.Length, item_name.Length - other_str.Length);
        uint type = uint.Parse(str_num);

        BuildingManager.instance.ChangeResBuildingType(now_auto_id, type);
    }
}
