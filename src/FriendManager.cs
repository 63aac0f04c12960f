/*
 * Keeps the player's friend list, friend requests, block list and "ocean trade" ship state on the
 * client, and drives the ship icon and its animation. Each request method fills a GAMECMD command,
 * sends it with TcpMsger, and usually registers the command id with LoadingManager. The matching
 * Rst method decodes the reply bytes, updates the shared lists or shipping structs, and then
 * nudges named windows through U3dCmn.SendMessage. Ship icon and tween state depend on the order
 * of ReqTreeDataRst, TreeMature and StartOceanTrade, and the ship_anim_start flag ties them
 * together.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GAMECMD;

public class FriendManager : MonoBehaviour 
{
  #region member
  private static FriendManager mInst;
  
  /// <summary>
  /// Lazy singleton: it first looks for a FriendManager already in the scene. If there is none, it
  /// creates a GameObject that survives scene loads and adds one to it. Later calls return the
  /// cached mInst.
  /// </summary>
  public static FriendManager instance
  {
    get
    {
      if (mInst == null)
      {
        mInst = FindObjectOfType(typeof (FriendManager)) as FriendManager;

        if (mInst == null)
        {
          GameObject obj = new GameObject("FriendManager");
          DontDestroyOnLoad(obj);
          mInst = obj.AddComponent<FriendManager>();
        }
      }
      return mInst;
    }
  }
  
  /// <summary>
  /// The server's total count across all pages, not friend_list.Count. DeleteFriendRst uses it to
  /// decide whether the current page becomes empty.
  /// </summary>
  public UInt32 friend_total_num = 0;
  public UInt32 black_total_num = 0;
  public UInt32 apply_total_num = 0;

  /// <summary>
  /// Page size for the friend-request request made in Start.
  /// </summary>
  public static UInt32 item_max = 10;

  public GameObject prompt_icon;
  public GameObject iphoneX_prompt_icon;
  public GameObject ship_loading_obj;
  public GameObject ship_trading_obj;
  public GameObject ship_obj;
  public UISprite ship_sprite;
  
  /// <summary>
  /// Holds only the page from the last friend-list reply. Each reply clears and refills it.
  /// </summary>
  public List<GAMECMD.FriendUnit> friend_list = new List<GAMECMD.FriendUnit>();
  public List<GAMECMD.BlackListUnit> black_list = new List<GAMECMD.BlackListUnit>();
  public List<GAMECMD.FriendApplyUnit> friend_apply_list = new List<GAMECMD.FriendApplyUnit>();
  public GAMECMD.STC_GAMECMD_GET_WISH_TREE_T my_shipping_info = new GAMECMD.STC_GAMECMD_GET_WISH_TREE_T();
  public GAMECMD.STC_GAMECMD_GET_OTHER_WISH_TREE_T other_shipping_info = new GAMECMD.STC_GAMECMD_GET_OTHER_WISH_TREE_T();
  public List<GAMECMD.WishTreeLog> water_log_list = new List<GAMECMD.WishTreeLog>();

  /// <summary>
  /// Static so it stays set between windows. RefreshApplyIcon reads it to show or hide both prompt
  /// icons.
  /// </summary>
  public static bool new_friend_apply = false;

  /// <summary>
  /// True while the ship tweens are running. It stops StartOceanTrade from restarting them, and
  /// TreeMature and ColorAnimFinish clear it.
  /// </summary>
  bool ship_anim_start = false;
  /// <summary>
  /// Set by DeleteBlackList and read by DeleteBlackListRst, because the delete reply is handled
  /// without reading an id from it.
  /// </summary>
  ulong delete_black_id = 0;
  #endregion

  #region initial
  /// <summary>
  /// Block list and tree data are fetched without a loading indicator, while the first page of
  /// friend requests (item_max entries) does register one. The friend list itself is not fetched
  /// here.
  /// </summary>
  void Start() 
  {
    ReqBlackListData(false);
    ReqFriendApplyData(0, item_max);
    ReqTreeData(false);
  }

  void Update() 
  {
    
  }
  #endregion

  #region FriendWin
  public void OpenFriendWin()
  {
    FriendWin.OpenWindow();
  }

  public void ReqFriendData(UInt32 page_num, UInt32 page_size) 
  {
    GAMECMD.CTS_GAMECMD_GET_FRIEND_LIST_T cmd = new GAMECMD.CTS_GAMECMD_GET_FRIEND_LIST_T();
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 8201;
    cmd.nPage3 = page_num;
    cmd.nPageSize4 = page_size;
    TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_FRIEND_LIST_T>(cmd);
    LoadingManager.instance.AddLoadingCmd(8201);
  }

  public void ReqFriendDataRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_GET_FRIEND_LIST_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_FRIEND_LIST_T>(buff);
    if (rst.nRst1 == 0)
    {
      friend_total_num = rst.nTotalNum2;
      // The reply is a fixed header struct followed by nNum3 packed FriendUnit records. For a
      // header of H bytes and a buffer of H + n·unit bytes, the tail of n·unit bytes is copied out
      // and decoded into n units.
      int cmd_len = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_FRIEND_LIST_T>();
      int lenth = buff.Length - cmd_len;
      byte[] data = new byte[lenth];
      System.Array.Copy(buff, cmd_len, data, 0, lenth);
      GAMECMD.FriendUnit[] info_arrary = DataConvert.ByteToStructArray<GAMECMD.FriendUnit>(data, (int)rst.nNum3);
      friend_list.Clear();
      for (int i = 0; i < info_arrary.Length; i++)
      {
        friend_list.Add(info_arrary[i]);
      }

      // Both the friend window and the ocean trade window show friend data, so both are told to
      // rebuild.
      U3dCmn.SendMessage("Friend/FriendWin", "InitialData", null);
      U3dCmn.SendMessage("OceanTrade/OceanTradeWin", "InitialData", null);
    }
  }

  public void AddFriend(UInt64 account_id)
  {
    GAMECMD.CTS_GAMECMD_APPLY_FRIEND_T cmd = new GAMECMD.CTS_GAMECMD_APPLY_FRIEND_T();
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 8203;
    cmd.nObjID3 = account_id;
    TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_APPLY_FRIEND_T>(cmd);
    LoadingManager.instance.AddLoadingCmd(8203);
  }

  public void AddFriendRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_APPLY_FRIEND_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_APPLY_FRIEND_T>(buff);
    // Result 0 and -2 show the same success prompt, while -1, -5 and -4 each map to their own
    // warning text. Any other code shows nothing.
    if ((rst.nRst1 == 0)||(rst.nRst1 == -2))
    {
      U3dCmn.ShowPromptWindow(true, U3dCmn.GetWarnErrTipFromMB(293));
    }
    else if (rst.nRst1 == -1)
    {
      U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(290));
    }
    else if (rst.nRst1 == -5)
    {
      U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(292));
    }
    else if (rst.nRst1 == -4)
    {
      U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(291));
    }
  }

  public void ReqFriendApplyData(UInt32 page_num, UInt32 page_size) 
  {
    GAMECMD.CTS_GAMECMD_GET_FRIEND_APPLY_T cmd = new GAMECMD.CTS_GAMECMD_GET_FRIEND_APPLY_T();
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 8200;
    cmd.nPage3 = page_num;
    cmd.nPageSize4 = page_size;
    TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_FRIEND_APPLY_T>(cmd);
    LoadingManager.instance.AddLoadingCmd(8200);
  }

  public void ReqFriendApplyDataRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_GET_FRIEND_APPLY_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_FRIEND_APPLY_T>(buff);
    if (rst.nRst1 == 0)
    {
      apply_total_num = rst.TotalNum2;
      int cmd_len = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_FRIEND_APPLY_T>();
      int lenth = buff.Length - cmd_len;
      byte[] data = new byte[lenth];
      System.Array.Copy(buff, cmd_len, data, 0, lenth);
      GAMECMD.FriendApplyUnit[] info_arrary = DataConvert.ByteToStructArray<GAMECMD.FriendApplyUnit>(data, (int)rst.nNum3);
      friend_apply_list.Clear();
      for (int i = 0; i < info_arrary.Length; i++)
      {
        friend_apply_list.Add(info_arrary[i]);
      }
      // Uses the total request count rather than the number on this page, so the prompt stays lit
      // while any request exists on later pages.
      if (rst.TotalNum2 > 0)
      {
        new_friend_apply = true;
      }
      else
      {
        new_friend_apply = false;
      }
      U3dCmn.SendMessage("Friend/FriendApplyWin", "InitialData", null);
      RefreshApplyIcon();
    }
  }

  public void AgreeFriend(ulong account_id)
  {
    GAMECMD.CTS_GAMECMD_APPROVE_FRIEND_T cmd = new GAMECMD.CTS_GAMECMD_APPROVE_FRIEND_T();
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 8202;
    cmd.nObjID3 = account_id;
    TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_APPROVE_FRIEND_T>(cmd);
    LoadingManager.instance.AddLoadingCmd(8202);
  }

  public void AgreeFriendRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_APPROVE_FRIEND_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_APPROVE_FRIEND_T>(buff);
    if (rst.nRst1 == 0)
    {
      // The accepted entry is removed locally right away, then the friend and request windows are
      // asked to reload from the server. RefreshApplyIcon reuses the current new_friend_apply,
      // which this method does not change.
      DeleteFromApplyList(rst.AccountID2);
      U3dCmn.SendMessage("Friend/FriendWin", "GetFriendData", null);
      U3dCmn.SendMessage("Friend/FriendApplyWin", "GetApplyData", null);
      RefreshApplyIcon();
      TiledStorgeCacheData.instance.GPSRefreshAllUnit();
    }
    else if (rst.nRst1 == -3)
    {
      U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(292));
    }
    else if (rst.nRst1 == -2)
    {
      U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(291));
    }
  }

  public void RefuseFriend(ulong account_id)
  {
    GAMECMD.CTS_GAMECMD_REFUSE_FRIEND_APPLY_T cmd = new GAMECMD.CTS_GAMECMD_REFUSE_FRIEND_APPLY_T();
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 8204;
    cmd.nObjID3 = account_id;
    TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_REFUSE_FRIEND_APPLY_T>(cmd);
    LoadingManager.instance.AddLoadingCmd(8204);
  }

  public void RefuseFriendRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_REFUSE_FRIEND_APPLY_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_REFUSE_FRIEND_APPLY_T>(buff);
    if (rst.nRst1 == 0)
    {
      // The refuse reply carries the id in nObjID2, unlike the approve reply's AccountID2.
      DeleteFromApplyList(rst.nObjID2);
      U3dCmn.SendMessage("Friend/FriendApplyWin", "GetApplyData", null);
    }
  }

  public void DeleteFriend(ulong account_id)
  {
    GAMECMD.CTS_GAMECMD_DELETE_FRIEND_T cmd = new GAMECMD.CTS_GAMECMD_DELETE_FRIEND_T();
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 8205;
    cmd.nFriendID3 = account_id;
    TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_DELETE_FRIEND_T>(cmd);
    LoadingManager.instance.AddLoadingCmd(8205);
  }

  public void DeleteFriendRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_DELETE_FRIEND_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_DELETE_FRIEND_T>(buff);
    if (rst.nRst1 == 0)
    {
      // Steps back one page when the deleted friend was the only one on the last page. For
      // example, with item_num_max 10, page 3 and friend_total_num 21 (the count before deletion),
      // 21 - 10·2 = 1, so the page becomes 2. Page 1 is never decremented.
      if (FriendWin.now_page_num > 1)
      {
        if ((friend_total_num - FriendWin.item_num_max * (FriendWin.now_page_num - 1)) == 1)
        {
          FriendWin.now_page_num--;
        }
      }
      U3dCmn.SendMessage("Friend/FriendWin", "GetFriendData", null);
      U3dCmn.SendMessage("Friend/FriendMemberWin", "DismissPanel", null);
      TiledStorgeCacheData.instance.GPSRefreshAllUnit();
    }
  }

  public void DeleteFromApplyList(ulong account_id)
  {
    // Removes only the first entry with a matching id, then stops. An id that is not in the list
    // leaves it unchanged.
    for (int i = 0, length = friend_apply_list.Count; i < length; i++)
    {
      if (friend_apply_list[i].nAccountID1 == account_id)
      {
        friend_apply_list.Remove(friend_apply_list[i]);
        break;
      }
    }
  }

  public void RefreshApplyIcon()
  {
    // Both prompt icons are switched together, so the normal and the notched-screen layouts stay
    // in step.
    if (new_friend_apply)
    {
      prompt_icon.SetActive(true);
      iphoneX_prompt_icon.SetActive(true);
    }
    else
    {
      prompt_icon.SetActive(false);
      iphoneX_prompt_icon.SetActive(false);
    }
    U3dCmn.SendMessage("Friend/FriendWin", "RefreshApplyPrompt", null);
  }
  #endregion

  #region OceanTradeWin
  public void ReqTreeData(bool show_loading) 
  {
    GAMECMD.CTS_GAMECMD_GET_WISH_TREE_T cmd = new GAMECMD.CTS_GAMECMD_GET_WISH_TREE_T();
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 8300;
    TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_WISH_TREE_T>(cmd);
    // Start calls this with false, so the background fetch does not show the loading screen.
    // User-triggered refreshes pass true.
    if (show_loading)
    {
      LoadingManager.instance.AddLoadingCmd(8300);
    }
  }

  public void ReqTreeDataRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_GET_WISH_TREE_T treeInfo = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_WISH_TREE_T>(buff);
    my_shipping_info = treeInfo;

    U3dCmn.SendMessage("OceanTrade/OceanTradeWin", "InitialMyShippingData", null);

    // Cancels any running water-wait countdown before deciding the new state, so at most one
    // countdown is left running.
    StopCoroutine("AddGoodsCountdown");

    // A positive ripe time means the ship is out trading. The trade icon replaces the load icon.
    if (my_shipping_info.nRipeLeftTime4 > 0)  //SHIP_TRADING
    {
      ShowShipTradeIcon(true);
      ShowShipLoadIcon(false);
      GameObject go = GameObject.Find("OceanTrade/OceanTradeWin");
      // If the trade window is not open, the ship object is hidden instead of being left visible.
      if (go == null)
      {
        ship_obj.SetActive(false);
      }
    }
    else
    {
      // Not trading: TreeMature resets the ship to its start pose and clears ship_anim_start
      // before the load icon is decided.
      TreeMature();
      if ((my_shipping_info.bCanWater1 == 1)||(my_shipping_info.bCanFetch2 == 1))
      {
        ShowShipLoadIcon(true);
      }
      else  //WATER_CD
      {
        ShowShipLoadIcon(false);
        // Neither watering nor fetching is possible, so a countdown is started for the remaining
        // water wait. When it ends it refetches this data.
        if (my_shipping_info.nWaterLeftTime5 > 0)
        {
          StartCoroutine("AddGoodsCountdown", (int)my_shipping_info.nWaterLeftTime5);
        }
      }
    }
  }

  public void ReqOtherTreeData(ulong account_id) 
  {
    GAMECMD.CTS_GAMECMD_GET_OTHER_WISH_TREE_T cmd = new GAMECMD.CTS_GAMECMD_GET_OTHER_WISH_TREE_T();
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 8301;
    cmd.nObjID3 = account_id;
    TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_OTHER_WISH_TREE_T>(cmd);
    LoadingManager.instance.AddLoadingCmd(8301);
  }

  public void ReqOtherTreeDataRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_GET_OTHER_WISH_TREE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_OTHER_WISH_TREE_T>(buff);
    other_shipping_info = rst;
    
    U3dCmn.SendMessage("OceanTrade/OceanTradeWin", "InitialOtherShippingData", null);
  }

  public void WaterTree(ulong account_id)
  {
    GAMECMD.CTS_GAMECMD_WATER_WISH_TREE_T cmd = new GAMECMD.CTS_GAMECMD_WATER_WISH_TREE_T();
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 8302;
    cmd.nObjID3 = account_id;
    TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_WATER_WISH_TREE_T>(cmd);
    LoadingManager.instance.AddLoadingCmd(8302);
  }

  public void WaterTreeRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_WATER_WISH_TREE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_WATER_WISH_TREE_T>(buff);
    if (rst.nRst1 == 0)
    {
      // Watering your own tree refreshes your own state with the loading indicator. Watering a
      // friend's tree refreshes that friend's tree and marks them as no longer waterable in
      // friend_list.
      if (rst.nObjID2 == CommonData.player_online_info.AccountID)
      {
        ReqTreeData(true);
      }
      else
      {
        ReqOtherTreeData(rst.nObjID2);
        ModifyFriendWaterStatus(rst.nObjID2, 0);
        U3dCmn.SendMessage("OceanTrade/OceanTradeWin", "InitialData", null);
      }

      U3dCmn.SendMessage("OceanTrade/OceanTradeWin", "PlayLoadGoodsAnim", null);
    }
  }

  public void TreeMature()
  {
    // Clearing the flag lets StartOceanTrade play the voyage again later.
    ship_anim_start = false;

    ship_obj.SetActive(true);
    TweenPosition tween_position = ship_obj.GetComponent<TweenPosition>();
    // The tweens are disabled first so that leftover tweens cannot move, scale or fade the ship
    // after the pose is reset below.
    if (tween_position != null)
    {
      tween_position.enabled = false;
    }
    TweenScale tween_scale = ship_obj.GetComponent<TweenScale>();
    if (tween_scale != null)
    {
      tween_scale.enabled = false;
    }
    TweenColor tween_color = ship_sprite.GetComponent<TweenColor>();
    if (tween_color != null)
    {
      tween_color.enabled = false;
    }

    ship_obj.transform.localPosition = new Vector3(0f, 0f, 0f);
    ship_obj.transform.localScale = new Vector3(1f, 1f, 1f);
    ship_sprite.color = new Color(1f, 1f, 1f, 1f);
    ShowShipLoadIcon(true);
    ShowShipTradeIcon(false);
  }

  /// <summary>
  /// Shows the ship as trading and starts the voyage animation. The animation does not restart if
  /// it is already running.
  /// </summary>
  public void TreeWaterFinishByOther()
  {
    ship_obj.SetActive(true);
    ShowShipLoadIcon(false);
    ShowShipTradeIcon(true);
    StartOceanTrade();
  }

  public void GatherReward()
  {
    GAMECMD.CTS_GAMECMD_FETCH_WISH_TREE_T cmd = new GAMECMD.CTS_GAMECMD_FETCH_WISH_TREE_T();
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 8303;
    TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_FETCH_WISH_TREE_T>(cmd);
    LoadingManager.instance.AddLoadingCmd(8303);
  }

  public void GatherRewardRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_FETCH_WISH_TREE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_FETCH_WISH_TREE_T>(buff);
    if (rst.nRst1 == 0)
    {
      // Applies the reward diamonds from the reply, then refetches the tree so the icons match the
      // new state.
      PlayerInfoManager.instance.AddDiamonds(rst.nDiamond2);
      ReqTreeData(true);
    }
  }

  IEnumerator AddGoodsCountdown(int left_time)
  {
    // The end time is fixed once, and sec is recomputed from the clock each loop, so delays
    // between WaitForSeconds ticks do not add up. With left_time 90, the loop ends at the first
    // check at or after now+90. A left_time of 0 or less skips the loop and requests at once.
    var end_time = DataConvert.DateTimeToInt(DateTime.Now) + left_time;
    var sec = left_time;
    while (sec > 0)
    {
      sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);
      yield return new WaitForSeconds(1.0f);
    }
    // No loading indicator is shown, because this refresh is not triggered by the user.
    FriendManager.instance.ReqTreeData(false);
  }
  #endregion

  #region OtherFriendLabel
  public void ModifyFriendWaterStatus(ulong account_id, byte can_water)
  {
    for (int i = 0; i < friend_list.Count; i++)
    {
      if (friend_list[i].nAccountID1 == account_id)
      {
        // The entry is copied out, changed and stored back at index i so that the list holds the
        // new flag. Only the first match is changed.
        GAMECMD.FriendUnit unit = friend_list[i];
        unit.bCanWater6 = can_water;
        friend_list[i] = unit;
        return;
      }
    }
  }
  #endregion

  #region WaterLogWindow
  public void ReqWaterLogData()
  {
    GAMECMD.CTS_GAMECMD_GET_WISH_TREE_LOG_T cmd = new GAMECMD.CTS_GAMECMD_GET_WISH_TREE_LOG_T();
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 8305;
    TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_WISH_TREE_LOG_T>(cmd);
    LoadingManager.instance.AddLoadingCmd(8305);
  }

  public void ReqWaterLogDataRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_GET_WISH_TREE_LOG_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_WISH_TREE_LOG_T>(buff);
    if (rst.nRst1 == 0)
    {
      int cmd_len = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_WISH_TREE_LOG_T>();
      int lenth = buff.Length - cmd_len;
      byte[] data = new byte[lenth];
      System.Array.Copy(buff, cmd_len, data, 0, lenth);
      GAMECMD.WishTreeLog[] info_arrary = DataConvert.ByteToStructArray<GAMECMD.WishTreeLog>(data, (int)rst.nNum2);
      water_log_list.Clear();
      for (int i = 0; i < info_arrary.Length; i++)
      {
        water_log_list.Add(info_arrary[i]);
      }

      // The log list is filled before the window opens, so InitialData reads the new data.
      GameObject obj = ShippingLogWin.OpenWindow();
      if (obj != null)
      {
        ShippingLogWin win = obj.GetComponent<ShippingLogWin>();
        win.InitialData();
      }
    }
  }
  #endregion

  #region FriendWin
  public void BuyFriendQuota()
  {
    GAMECMD.CTS_GAMECMD_BUY_FRIEND_LIST_T cmd = new GAMECMD.CTS_GAMECMD_BUY_FRIEND_LIST_T();
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 8207;
    TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_BUY_FRIEND_LIST_T>(cmd);
    LoadingManager.instance.AddLoadingCmd(8207);
  }

  public void BuyFriendQuotaRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_BUY_FRIEND_LIST_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_BUY_FRIEND_LIST_T>(buff);
    if (rst.nRst1 == 0)
    {
      // The purchase count is raised on the client and the diamond cost is subtracted here rather
      // than refetched. Result -1 opens the recharge prompt instead.
      CommonData.player_online_info.FriendBuyTimes++;
      U3dCmn.SendMessage("Friend/FriendWin", "InitialData", null);
      U3dCmn.ShowPromptWindow(true, U3dCmn.GetWarnErrTipFromMB(81));
      PlayerInfoManager.instance.SubDiamonds(rst.nDiamond2);
    }
    else if (rst.nRst1 == -1)
    {
      U3dCmn.ShowRechargePromptWindow();
    }
  }
  #endregion

  #region BlackListWindow
  public void ReqBlackListData(bool show_loading) 
  {
    GAMECMD.CTS_GAMECMD_BLACK_LIST_GET_T cmd = new GAMECMD.CTS_GAMECMD_BLACK_LIST_GET_T();
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 8102;
    TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_BLACK_LIST_GET_T>(cmd);
    // Start calls this with false, so the initial block-list fetch shows no loading screen.
    if (show_loading)
    {
      LoadingManager.instance.AddLoadingCmd(8102);
    }
  }

  public void ReqBlackListDataRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_BLACK_LIST_GET_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_BLACK_LIST_GET_T>(buff);
    if (rst.nRst1 == 0)
    {
      int cmd_len = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_BLACK_LIST_GET_T>();
      int lenth = buff.Length - cmd_len;
      byte[] data = new byte[lenth];
      System.Array.Copy(buff, cmd_len, data, 0, lenth);
      GAMECMD.BlackListUnit[] info_arrary = DataConvert.ByteToStructArray<GAMECMD.BlackListUnit>(data, (int)rst.nNum2);
      black_list.Clear();
      for (int i = 0; i < info_arrary.Length; i++)
      {
        black_list.Add(info_arrary[i]);
      }

      U3dCmn.SendMessage("Friend/FriendWin", "InitialData", null);
    }
  }

  public void AddBlackList(UInt64 account_id)
  {
    GAMECMD.CTS_GAMECMD_BLACK_LIST_ADD_T cmd = new GAMECMD.CTS_GAMECMD_BLACK_LIST_ADD_T();
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 8100;
    cmd.nObjID3 = account_id;
    TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_BLACK_LIST_ADD_T>(cmd);
    LoadingManager.instance.AddLoadingCmd(8100);
  }

  public void AddBlackListRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_BLACK_LIST_ADD_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_BLACK_LIST_ADD_T>(buff);
    if (rst.nRst1 == 0)
    {
      int cmd_len = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_BLACK_LIST_ADD_T>();
      int lenth = buff.Length - cmd_len;
      byte[] data = new byte[lenth];
      System.Array.Copy(buff, cmd_len, data, 0, lenth);
      // The add reply carries exactly one BlackListUnit after its header, and it is appended
      // without a duplicate check.
      GAMECMD.BlackListUnit info = DataConvert.ByteToStruct<GAMECMD.BlackListUnit>(data);
      black_list.Add(info);
      U3dCmn.ShowPromptWindow(true, U3dCmn.GetWarnErrTipFromMB(295));
    }
    else if (rst.nRst1 == -2)
    {
      // Result -2 shows the same prompt as success but adds nothing to the list.
      U3dCmn.ShowPromptWindow(true, U3dCmn.GetWarnErrTipFromMB(295));
    }
  }

  public void DeleteBlackList(ulong account_id)
  {
    // Stored before sending so that DeleteBlackListRst knows which entry to remove.
    delete_black_id = account_id;
    GAMECMD.CTS_GAMECMD_BLACK_LIST_DEL_T cmd = new GAMECMD.CTS_GAMECMD_BLACK_LIST_DEL_T();
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 8101;
    cmd.nObjID3 = account_id;
    TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_BLACK_LIST_DEL_T>(cmd);
    LoadingManager.instance.AddLoadingCmd(8101);
  }

  public void DeleteBlackListRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_BLACK_LIST_DEL_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_BLACK_LIST_DEL_T>(buff);
    if (rst.nRst1 == 0)
    {
      DeleteFromBlackList(delete_black_id);
      U3dCmn.SendMessage("Friend/FriendWin", "InitialData", null);
    }
  }

  public void DeleteFromBlackList(ulong account_id)
  {
    // Removes only the first entry with a matching id. An unknown id is a no-op.
    for (int i = 0, length = black_list.Count; i < length; i++)
    {
      if (black_list[i].nAccountID1 == account_id)
      {
        black_list.Remove(black_list[i]);
        break;
      }
    }
  }

  /// <summary>
  /// Linear scan of the cached block list. It returns false when the list is empty or has not been
  /// loaded yet.
  /// </summary>
  public bool CheckBlackList(ulong account_id)
  {
    bool exit = false;
    for (int i = 0, length = black_list.Count; i < length; i++)
    {
      if (black_list[i].nAccountID1 == account_id)
      {
        return true;
      }
    }
    return exit;
  }
  #endregion

  #region OceanTrade
  public void ShowShipLoadIcon(bool show)
  {
    ship_loading_obj.SetActive(show);
  }

  public void ShowShipTradeIcon(bool show)
  {
    ship_trading_obj.SetActive(show);
  }

  public void StartOceanTrade()
  {
    // The three tweens are started together but overlap by their delays. The move runs 0–25s, the
    // shrink 2–25s and the fade 23–25s, so the ship fades out just as it reaches its end point.
    if (!ship_anim_start)
    {
      PlayShipMoveAnim();
      PlayShipScaleAnim();
      PlayShipColorAnim();
      ship_anim_start = true;
    }
  }

  void PlayShipMoveAnim()
  {
    // Moves the ship 1900 units left of where it stands now, linearly over 25 seconds, and plays
    // once.
    Vector3 target_pos = ship_obj.transform.localPosition + new Vector3(-1900f, 0f, 0f);
    TweenPosition tween_position = TweenPosition.Begin(ship_obj.gameObject, 25f, target_pos);
    tween_position.from = ship_obj.transform.localPosition;
    if (tween_position != null)
    {
      tween_position.style = UITweener.Style.Once;
      tween_position.method = UITweener.Method.Linear;
      tween_position.Play(true);
    }
  }

  void PlayShipScaleAnim()
  {
    Vector3 target_scale = new Vector3(0.6f, 0.6f, 1.0f);
    TweenScale tween_scale = TweenScale.Begin(ship_obj.gameObject, 23f, target_scale);
    tween_scale.from = new Vector3(1f, 1f, 1f);
    if (tween_scale != null)
    {
      // The 2s delay plus 23s duration makes the shrink to 0.6 end at 25s, together with the move.
      tween_scale.delay = 2f;
      tween_scale.style = UITweener.Style.Once;
      tween_scale.method = UITweener.Method.Linear;
      tween_scale.Play(true);
    }
  }

  void PlayShipColorAnim()
  {
    Color target_color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    TweenColor tween_color = TweenColor.Begin(ship_sprite.gameObject, 2f, target_color);
    tween_color.from = new Color(1f, 1f, 1f, 1f);
    if (tween_color != null)
    {
      // The 23s delay plus 2s duration ends the alpha fade to 0 at 25s. Its finish callback closes
      // the voyage.
      tween_color.delay = 23f;
      tween_color.style = UITweener.Style.Once;
      tween_color.method = UITweener.Method.Linear;
      tween_color.onFinished = ColorAnimFinish;
      tween_color.Play(true);
    }
  }

  void ColorAnimFinish(UITweener tween)
  {
    // Hides the ship and clears the flag, so the next StartOceanTrade can play the voyage again.
    ship_obj.SetActive(false);
    ship_anim_start = false;
  }
  #endregion
}
