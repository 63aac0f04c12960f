/*
 * Sends speed-up requests to the game server and applies the server's replies to player state and
 * to the managers that own each timed task. `InstantAcc` and `AccUseItem` each send a logic
 * command and register its command code (1009 or 5102) with the loading manager. The matching
 * `...Rst` method then decodes the reply bytes into the reply struct. On a zero result, the
 * reply's type field decides which manager is told to update and whether the AccelerateWin window
 * is notified.
 */
using UnityEngine;

public class AccelerateManager : MonoBehaviour {

  /// <summary>
  /// The constructor is private, so `Instance` hands out only this static object.
  /// </summary>
  static AccelerateManager _instance = new AccelerateManager();
  AccelerateManager(){}

  public static AccelerateManager Instance{
    get { return _instance;}
  }
  void Start(){

  }

  void Update(){

  }

  /// <summary>
  /// Requests an instant finish of the event `event_id` of kind `type`, paid for in diamonds on the
  /// server side.
  /// </summary>
  public void InstantAcc(ulong event_id ,uint type)
  {
    GAMECMD.CTS_GAMECMD_ACCELERATE_T cmd;
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 1009;
    cmd.nEventID3 = event_id;
    cmd.nType4 = type;

    TcpMsger.SendLogicData(cmd);

    // Registers command 1009 with the loading manager so the loading state can be tied to this
    // request until the reply arrives.
    LoadingManager.instance.AddLoadingCmd(1009);
  }

  public void InstantAccRst(byte[] buff)
  {

    // The reply struct is read straight from the raw buffer, so `buff` must match the struct
    // layout.
    GAMECMD.STC_GAMECMD_ACCELERATE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_ACCELERATE_T>(buff);

    if (rst.nRst1 == 0)
    {
      // The diamond cost comes from the reply, so the local balance follows the server's charge
      // rather than a client estimate.
      CommonData.player_online_info.Diamond -= rst.nDiamond4;
      PlayerInfoManager.instance.RefreshPlayerDataUI();
      
      U3dCmn.SendMessage("AccelerateWin/AccelerateWin","InstantAccRst",null);
      
      // Types 9, 10 and 22 also get a manager callback, while any other type only gets the diamond
      // change and the window message.
      if (rst.nType3 == 9)
      {
        ArenaManager.instance.InstanceAcc();
      }
      else if(rst.nType3 == 10)
      {
        WorkshopManager.instance.InstanceEquipAcc();
      }
      else if (rst.nType3 == 22)//宝石打造即时完成cd
      {
        WorkshopManager.instance.InstanceGemAcc();
      }
      
    }
    else if (rst.nRst1 == -10)
    {
      // Result -10 opens the recharge prompt, and any other nonzero result is ignored here.
      U3dCmn.ShowRechargePromptWindow();
    }
  }

  /// <summary>
  /// 使用加速道具
  /// </summary>
  /// <param name="event_id">Event identifier.</param>
  /// <param name="type">Type.</param>
  /// <param name="excel_id">Excel identifier.</param>
  /// <param name="num">道具个数.</param>
  /// <param name="buy">0:先使用加速道具，1:先购买再使用</param>
  public void AccUseItem(ulong event_id ,uint type,uint excel_id,uint num,byte buy)
  {
    GAMECMD.CTS_GAMECMD_USE_ITEM_ACCELERATE_T cmd;
    cmd.nCmd1 = 6;
    cmd.nGameCmd2 = 5102;
    cmd.nExcelID3 = excel_id;
    cmd.nNum4 = num;
    cmd.nEventID5 = event_id;
    cmd.nTEType6 = type;
    cmd.bBuyFirst7 = buy;

    TcpMsger.SendLogicData(cmd);

    // Registers command 5102 so the loading state can be tied to this request until the reply
    // arrives.
    LoadingManager.instance.AddLoadingCmd(5102);
    
  }

  public void AccUseItemRst(byte[] buff)
  {
    GAMECMD.STC_GAMECMD_USE_ITEM_ACCELERATE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_USE_ITEM_ACCELERATE_T>(buff);

    print(rst.nRst1);
    if (rst.nRst1 == 0)
    {
      // The reply's own flag, not the request's, decides whether diamonds or the used items are
      // taken off locally.
      if(rst.bBuyFirst7 == 1)//先购买
      {
        PlayerInfoManager.instance.SubDiamonds(rst.nDiamond8);
      }
      else//使用加速道具
      {
        ItemsManager.instance.SubItem(rst.nExcelID2,rst.nNum3);
      }
          
      // Each branch passes the reply's time value `nTime6` to the owning manager and to the
      // window, and an unlisted `nTEType5` changes only the diamonds or items.
      if (rst.nTEType5 == 6)//行军
      {
        MarchManager.instance.MarchAccRst(rst.nEventID4,rst.nTime6);
        U3dCmn.SendMessage("AccelerateWin/AccelerateWin","AccUseItemRst",rst.nTime6);
      }
      else if (rst.nTEType5 == 1)//建筑
      {
        BuildingManager.instance.ProcessAcceRst(rst.nEventID4,rst.nTime6);
        U3dCmn.SendMessage("AccelerateWin/AccelerateWin","AccUseItemRst",rst.nTime6);
      }
      else if (rst.nTEType5 == 4)//科技
      {
        TechnologyManager.instance.AccRearchRst(rst.nEventID4,rst.nTime6);
        U3dCmn.SendMessage("AccelerateWin/AccelerateWin","AccUseItemRst",rst.nTime6);
      }
      else if (rst.nTEType5 == 37)//机甲部件
      {
        DestroyerManager.instance.AccRearchRst(rst.nEventID4,rst.nTime6);
        U3dCmn.SendMessage("AccelerateWin/AccelerateWin","AccUseItemRst",rst.nTime6);
      }
      else if (rst.nTEType5 == 5)//兵种
      {
        SoldierManager.instance.AccTrainRst(rst.nEventID4,rst.nTime6);
        U3dCmn.SendMessage("AccelerateWin/AccelerateWin","AccUseItemRst",rst.nTime6);
      }
      else if (rst.nTEType5 == 39)//机甲训练
      {
        MechManager.Instance.AccTrainRst(rst.nEventID4,rst.nTime6);
        U3dCmn.SendMessage("AccelerateWin/AccelerateWin","AccUseItemRst",rst.nTime6);
      }
      else if (rst.nTEType5 == 9)//竞技场
      {
        ArenaManager.instance.AccCDRst(rst.nTime6);
        U3dCmn.SendMessage("AccelerateWin/AccelerateWin","AccUseItemRst",rst.nTime6);
      }
      else if (rst.nTEType5 == 10)//军备打造
      {
        WorkshopManager.instance.AccEquipCDRst(rst.nTime6);
        U3dCmn.SendMessage("AccelerateWin/AccelerateWin","AccUseItemRst",rst.nTime6);
      }
      else if (rst.nTEType5 == 22)//宝石打造
      {
        WorkshopManager.instance.AccGemCDRst(rst.nTime6);
        U3dCmn.SendMessage("AccelerateWin/AccelerateWin","AccUseItemRst",rst.nTime6);
      }
      
    }
    else if (rst.nRst1 == -20)
    {
      // Result -20 means not enough diamonds for the buy-first path and opens the recharge prompt,
      // while other nonzero results do nothing.
      U3dCmn.ShowRechargePromptWindow();
    }


  }

}
