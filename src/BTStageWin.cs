/*
 * Shows the scrollable treasure stage map. Awake scales the window and shifts its corners for the
 * device type. It also sets the horizontal scroll limits xstart (rightmost) and xmin (leftmost)
 * and reads a server-control value. InitialData writes the remaining-tries label and rebuilds one
 * stage item per description in key order, skipping stages above 8 that the server value does not
 * allow, and widening the scroll range when stage 9 is allowed. Update lets a single touch drag
 * the background, but only while this window is at the top depth, and DragScreen keeps the
 * background inside [xmin, xstart].
 */
using UnityEngine;
using System.Collections;
using System;

public class BTStageWin : MonoBehaviour {
    public const string WindowDir = "BT/BTStageWin";
    //顶部
    //上方
    public Transform top_bar;
    //右上
    public Transform top_right_obj;
    //左上
    public Transform top_left_obj;
    
    public GameObject stage_item;
    public GameObject stage_root;
    public GameObject bg_obj;

    public UILabel try_num_label;

    private ServerControl now_server_control;

    /// <summary>
    /// The pointer position that the next drag step is measured from.
    /// </summary>
    private  UnityEngine.Vector3 lastPosition;
    private  bool isPressed = false;

    private bool candrag = false;

    /// <summary>
    /// The background's x is clamped between xmin (leftmost) and xstart (rightmost).
    /// </summary>
    private float xstart = 0.0f;
    private float xmin = -560f;

    // Use this for initialization
    void Awake()
    {
        // Only iPad lifts the top bar, by 20; every other device leaves ypos at 0.
        float ypos = 0.0f;
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE) {
            transform.localScale = CommonData.iphonescale;
            if(U3dCmn.GetIphoneType()==CMNCMD.IPHONE_TYPE.IPHONE5)
            {
                top_right_obj.transform.localPosition += new Vector3(44, 0, 0);
                top_left_obj.transform.localPosition -= new Vector3(44, 0, 0);
                xstart = 0.0f;
            }
            else if(U3dCmn.GetIphoneType()==CMNCMD.IPHONE_TYPE.IPHONEX)
            {
                top_right_obj.transform.localPosition += new Vector3(DeviceUtils.offset, 0, 0);
                top_left_obj.transform.localPosition -= new Vector3(DeviceUtils.offset, 0, 0);
                // On this phone type, the right scroll limit moves by the device offset and xmin
                // is shifted by the same amount, so the scroll range keeps its width. For example,
                // an offset of 88 gives xstart −44 and xmin −516.
                xstart = -DeviceUtils.offset + 44;
                xmin -= xstart;
                if (U3dCmn.IsIphoneX())
                {
                    top_right_obj.transform.localPosition += new Vector3(-15, 0, 0);
                    top_left_obj.transform.localPosition += new Vector3(15, 0, 0);
                }
            }
            else if(U3dCmn.GetIphoneType()==CMNCMD.IPHONE_TYPE.ANDROIDPHONE)
            {
                top_right_obj.transform.localPosition += new Vector3(DeviceUtils.offset, 0, 0);
                top_left_obj.transform.localPosition -= new Vector3(DeviceUtils.offset, 0, 0);
                xstart = 0.0f;
            }
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD) {
            transform.localScale = CommonData.ipadscale;
            ypos = 20.0f;
        }
        if (top_bar != null) {
            top_bar.localPosition += new Vector3(0, ypos, 0);
        }
        bg_obj.transform.localPosition = new Vector3(xstart, bg_obj.transform.localPosition.y, bg_obj.transform.localPosition.z);
        // The value of this server control limits which stages above 8 InitialData shows.
        now_server_control = U3dCmn.GetServerControl(2u);
    }

    void Start() {
    }

    void Update() {

        // Dragging is allowed only when this window's z equals the maximum depth, so a window
        // opened on top of it blocks the drag.
        if(CommonData.GetMaxDepth()==transform.localPosition.z )
        {
            candrag=true;
        }
        else
        {
            candrag=false;
        }
       
        if(candrag){
            if (Input.touchCount == 1) {
                Touch touch = Input.touches[0];
               switch(touch.phase){
          
              case TouchPhase.Began:
              {
                  //获取点击点的位置
                  isPressed = true;
                  lastPosition = Input.mousePosition;
                  break;
                              }
              case TouchPhase.Moved:
              {
                      DragScreen();
                      break;
                              }
              case TouchPhase.Canceled:
              case TouchPhase.Ended:
              {
                  isPressed = false;
                  lastPosition = Input.mousePosition;
                  break;
                              }
              }
            }
            // The position is stored every frame while no touch is pressed; during a drag it is
            // kept so small moves add up.
            if (!isPressed)
            {
                lastPosition = Input.mousePosition;
            }
        }
    }
    private void DragScreen()
    {
        //根据上一帧和当前帧鼠标的位置和来进行移动
       
        UnityEngine.Vector3 curPosition = Input.mousePosition;
       UnityEngine.Vector3 _velocity = -(curPosition - lastPosition);
        
        // Moves under 3 pixels return without updating lastPosition, so slow drags build up until
        // they pass the threshold.
        if(Mathf.Abs(_velocity.x)<3){

            return ;
        }

        // The background follows the pointer: moving right by 10 pixels adds 10 to x, and the
        // result is then clamped to [xmin, xstart].
        float new_xpos= bg_obj.transform.localPosition.x - _velocity.x ;

        if(new_xpos>xstart){
            new_xpos = xstart;
        }

        if(new_xpos <xmin){
            new_xpos = xmin;
        }

        lastPosition = Input.mousePosition;

        bg_obj.transform.localPosition = new Vector3( new_xpos, bg_obj.transform.localPosition.y, bg_obj.transform.localPosition.z);
    }
    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("BT/BTStageWin");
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
    
    public void InitialData(){
        
        uint left_num = BTManager.instance.bt_status.nLeftNum5;

        try_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(116), left_num);

        // The keys are sorted so stage items are created in key order and not in the map's order.
        ArrayList keyList = new ArrayList(CommonMB.BTDesc_Map.Keys);
        keyList.Sort();
        U3dCmn.DeleteChildObj(stage_root);
        int num = 0;
        for (int i = 0; i < CommonMB.BTDesc_Map.Count; i++){
            BTDesc tempBTDesc = (BTDesc)CommonMB.BTDesc_Map[keyList[i]];

            // When the server value reaches 9 and stage 9 is present, the left limit is widened to
            // −790 so the extra stages can be scrolled into view.
            if (now_server_control.Value >= 9 && tempBTDesc.ID == 9) {
                SetXmin(-790.0f);
            }
            if (tempBTDesc.ID>8 && tempBTDesc.ID> now_server_control.Value){
                continue;
            }

            // num counts only the items that were created, so the item names stay consecutive even
            // when stages are skipped.
            string obj_name = string.Format("item{0:D2}", num);
            
            GameObject item = NGUITools.AddChild(stage_root, stage_item);
            item.name = obj_name;
            
            item.GetComponent<BTStageItem>().InitialData(tempBTDesc);
            num++;
        }
    }
	
	
	/// <summary>
	/// On iPhone X the limit is shifted by xstart the same way as in Awake. For example, xstart −44
	/// turns −790 into −746.
	/// </summary>
	public void SetXmin(float min){
        if (U3dCmn.GetIphoneType() == CMNCMD.IPHONE_TYPE.IPHONEX) {
            xmin = min - xstart;
        }
        else {
            xmin = min;
        }
	}

    public void ResetTryNum()
    {
        BTManager.instance.OpenResetTryNumWin();
    }

    public void ShowHelpInfo()
    {
        // The static flag is set before SettingWin opens so that it opens on the treasure help.
        SettingWin.OpenHelpBT = true;
        SettingWin.OpenWindow();
    }
}
