/*
 * Previews the members of a team before joining. Awake scales the window and builds a pool of five
 * hidden member rows. ReqMemberData hides the list and asks BTManager for the team's data.
 * InitialData shows the list again and fills rows from BTManager's member list, hiding any rows
 * left over.
 */
using UnityEngine;

public class BTTeamInfoWin : MonoBehaviour {
    public const string WindowDir = "BT/BTTeamInfoWin";
    
    public const int item_num_max = 5;

    public GameObject member_item;
    public UIDraggablePanel member_panel;
    public UIGrid member_grid;

    private GameObject[] item_array = new GameObject[item_num_max];

    // Use this for initialization
    void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE) {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD) {
            transform.localScale = CommonData.ipadscale;
        }

        // The rows are built in Awake, so they exist as soon as the prefab is created and before
        // ReqMemberData can be called on the new window.
        for (int i = 0; i < item_num_max; i++) {
            GameObject item = NGUITools.AddChild(member_grid.gameObject, member_item);
            item.name = string.Format("item{0:D2}", i);
            item.SetActive(false);
            item_array[i] = item;
        }
    }

    void Start() {
    }

    void Update() {
    }

    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("BT/BTTeamInfoWin");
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

    public void ReqMemberData(ulong instance) {
        // The panel stays hidden until InitialData runs, so the rows of a previous team are not
        // shown while the request is pending.
        member_panel.gameObject.SetActive(false);
        BTManager.instance.ReqTeamInfo(false, instance, true);
    }

    public void InitialData()
    {
        member_panel.gameObject.SetActive(true);

        // The row count is the smaller of 5 and the member count; for example, 2 members fill rows
        // 0–1 and hide rows 2–4.
        int num_max = item_num_max > BTManager.instance.member_list.Count ? BTManager.instance.member_list.Count : item_num_max;

        for (int i = 0; i < num_max; i++) {

            GAMECMD.BuriedTreasureTeam member = BTManager.instance.member_list[i];
            
            item_array[i].SetActive(true);
            item_array[i].GetComponent<BTTeamInfoItem>().InitialData(member);
        }

        for (int i = num_max; i < item_num_max; i++) {
            item_array[i].SetActive(false);
        }

        member_grid.Reposition();
        member_panel.ResetPosition();
    }
}
