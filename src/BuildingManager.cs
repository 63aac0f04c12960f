/*
 * Keeps the client-side picture of the player's city: the fixed city buildings, a handful of mine
 * slots and a field of resource tiles, plus the timed build events that run on them. Awake fills
 * Mint_Map and Res_Map with tile objects, and Start asks the server for the building list, the
 * running timers and the server clock. Each Process/Rst handler decodes a reply and routes it by
 * building table id and, for barracks and tiles, auto id. BuildingTeMap holds every running event,
 * keyed by event id, and feeds the queue label. The same handlers also open the many UI windows
 * that the city screen's buttons call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GAMECMD;

public class BuildingManager : MonoBehaviour
{
	/// <summary>
	/// Called with the building's auto id after a build finishes, whether by timer in
	/// ProcessBuidFinish or by instant build in ReqInstantBuildRst; left null, nothing is called.
	/// </summary>
	public delegate void BuildFinishDelegate(uint AutoID);
	public static BuildFinishDelegate BuildFinishCallBack = null;

	public GameObject CastleObj; //主城
	public GameObject UniversityObj; //科研所
	public GameObject WareHouseObj; //货场
	public GameObject BarrackObj1; //兵营1
	public GameObject BarrackObj2; //兵营2
	public GameObject MechPlant; //机甲工厂
	public GameObject MintObj; //矿场预设
	public GameObject AireCraftCarrier; //航母
	public GameObject Destroyer; //驱逐舰

	public GameObject WorkShopObj; //工坊
	public GameObject MarketObj; //贸易公司
	public GameObject ResObj; //砂砾田预设

	/// <summary>
	/// Read by CheckCanBuild as the level every other building's next level may not pass, by
	/// OpenGoldMineWin, and by the castle branches that refresh the tiles after a build finishes.
	/// </summary>
	public static uint CastleLevel;
	public static uint UniversityLevel;
	public static uint WareHouseLevel;
	/// <summary>
	/// WareHouseLevel, just above, picks the WareHouseInfo row whose Storage CalResCapacity adds to
	/// every resource type.
	/// </summary>
	public static uint BarrackLevel;
	public static uint CityWallLevel;
	public static uint WorkShopLevel;
	public static uint MarketLevel;
	public static uint MechPlantLevel;

	public GameObject Res_Tile; //空砂砾田

	/// <summary>
	/// Timer data handed to a building's InitialTimeTe; LeftTime here is seconds still to go,
	/// unlike the absolute end time kept in BuildingTeMap.
	/// </summary>
	public struct TimeTeUnit 
	{
		public uint ExcelID;
		public ulong EventID;
		public uint AutoID;
		public uint BuildState;
		public uint TotalTime;
		public uint LeftTime;
	}
	/// <summary>
	/// Maps event id to a BuildingTEUnit whose nLeftTime2 has been turned into an absolute end time
	/// (seconds left plus the local clock when stored). Its Count is the used side of the
	/// build-queue label, so every add and remove is followed by ShowBuildingQueue. Hashtable.Add
	/// throws on a key that is already present, which is why Start clears it before the timer list
	/// is requested again.
	/// </summary>
	public static Hashtable BuildingTeMap = new Hashtable();

	/// <summary>
	/// Snapshot sent to building windows and collected by GetAllBuildingState; in ProcessAcceRst
	/// BuildEndTime carries the absolute end time, not a duration.
	/// </summary>
	public struct BuildingStateInfo
	{
		public uint ExcelID;
		public uint AutoID;
		public ulong EventID;
		public uint Level;
		public uint BuildState;
		public int BuildEndTime;
		public int BuildTotalTime;
	}

	private string jinkuangnum_str;

	public UILabel WorldTime;
	public UILabel max_force_label;

	public UIDraggablePanel drag_panel;
	public GameObject DrawBtn;
	public tk2dAnimatedSprite box_anim;
	public GameObject FreeGemBtn;
	public UILabel BuildQueue_label;
	public GameObject TimeHalfIcon;

	public GameObject LimitShopObj;
	public UISprite LimitItemIcon;

	/// <summary>
	/// These two hold the target of an instant build between ReqInstantBuild and the confirm
	/// callback, since SureInstantBuild is handed only a GameObject.
	/// </summary>
	public uint now_building_type;
	public uint now_build_auto_id;

	/// <summary>
	/// Slot counts for the mine objects and resource tiles; ResNum also indexes the 30 fixed
	/// positions in InitialResBuilding, so it cannot grow past 30 without more positions.
	/// </summary>
	public static int MintNum = 5;
	public static int ResNum = 30;
	public static int MinJuNum = 8;
	public static int JinKuangNum = 8;
	public static Hashtable Mint_Map = new Hashtable();
	public static Hashtable Res_Map = new Hashtable();
	/// <summary>
	/// Local clock minus server clock in seconds, set by BeginWorldTimeCutDown and subtracted again
	/// in WorldTimeCutDown to show server time.
	/// </summary>
	public static long WorldTimeModify = 0;
	public static int TimeOffset = 0;
	public static int UnreadNum = 1;
	public static bool IsOpenMoreGame = false;

	private static BuildingManager mInst = null;
	/// <summary>
	/// Lazy singleton: returns the cached component, else the first one found in the scene, else a
	/// new persistent GameObject with a fresh BuildingManager added.
	/// </summary>
	public static BuildingManager instance
	{
		get {
			if (mInst == null) {
				mInst = FindObjectOfType(typeof(BuildingManager)) as BuildingManager;
				if (mInst == null) {
					GameObject go = new GameObject ("BuildingManager");
					DontDestroyOnLoad (go);
					mInst = go.AddComponent<BuildingManager> ();
				}
			}
			return mInst;
		}
	}

	/// <summary>
	/// Awake builds both tile maps before Start sends any request, so the reply handlers can find
	/// tiles by auto id in Mint_Map and Res_Map.
	/// </summary>
	void Awake() 
	{
		InitialMint();
		InitialResBuilding();
		InitialOtherBuilding();
	}

	// Use this for initialization
	void Start () 
	{		
		//dictionay清空
		BuildingTeMap.Clear();
		
		// Three requests go out here; their replies arrive later through ProcessBuidingList,
		// ProcessBuidTeList and BeginWorldTimeCutDown.
		GetBuildingList();
		GetBuildingTEList();
		GetWorldTime();
		ManageFreeGemBtn();

		// The drag panel position is reset on every device except iPhone X.
		if (!U3dCmn.IsIphoneX ()) {
			drag_panel.ResetPosition ();
		}
	}

	/// <summary>
	/// Puts every mine and tile back to state 3 and every city building to state 0 while keeping
	/// the objects and their map keys, so a fresh building list can be applied on top.
	/// </summary>
	public void InitialBuildingState()
	{
		InitialMintState();
		InitialResState();
		InitialOtherBuilding();
	}
	
	/// <summary>
	/// Sends only the command header; the server's answer is handled by ProcessBuidingList.
	/// </summary>
	public void GetBuildingList()
	{
		CTS_GAMECMD_GET_BUILDING_LIST_T c2sdata;
		c2sdata.nCmd1 = (byte)ConstDefineGM2.CMD_PLAYER;
		c2sdata.nGameCmd2 = (uint)CTS_GAMECMD_GAMECMD.CTS_GAMECMD_GET_BUILDING_LIST;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_GET_BUILDING_LIST_T>(c2sdata);
	}
	
	/// <summary>
	/// Sends only the command header; the server's answer is handled by ProcessBuidTeList.
	/// </summary>
	public void GetBuildingTEList()
	{
		CTS_GAMECMD_GET_BUILDING_TE_LIST_T c2sdata;
		c2sdata.nCmd1 = (byte)ConstDefineGM2.CMD_PLAYER;
		c2sdata.nGameCmd2 = (uint)CTS_GAMECMD_GAMECMD.CTS_GAMECMD_GET_BUILDING_TE_LIST;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_GET_BUILDING_TE_LIST_T>(c2sdata);
	}
	
	/// <summary>
	/// Zeroes build_state on the eight city buildings; the carrier and destroyer objects are left
	/// alone.
	/// </summary>
	void InitialOtherBuilding()
	{
		CastleObj.GetComponent<CityBuilding>().build_state = 0u;
		UniversityObj.GetComponent<CityBuilding>().build_state = 0u;
		BarrackObj1.GetComponent<CityBuilding>().build_state = 0u;
		BarrackObj2.GetComponent<CityBuilding>().build_state = 0u;
		WareHouseObj.GetComponent<CityBuilding>().build_state = 0u;
		WorkShopObj.GetComponent<CityBuilding>().build_state = 0u;
		MarketObj.GetComponent<CityBuilding>().build_state = 0u;
		MechPlant.GetComponent<CityBuilding>().build_state = 0u;
	}
	
	/// <summary>
	/// Finds the children named Mint0 to Mint4 under MintObj and gives them auto ids BeginID,
	/// BeginID+1 and so on from the level-1 table row. Nothing is registered when the building
	/// table lacks key 200, so every Mint_Map lookup later yields null.
	/// </summary>
	void InitialMint()
	{
		//初始化矿场
		Mint_Map.Clear();
		if(CommonMB.BuildingInfo_Map.Contains((int)(200)))
		{
			BuildingInfo mintInfo = U3dCmn.GetBuildingInfoFromMb(200,1);
			for(int i = 0; i < MintNum; i++)
			{
				string building_id = "Mint" + i;
				// Each child must exist under its exact name; a missing child makes the
				// GetComponent call below fail.
				GameObject smMintObj = U3dCmn.GetChildObjByName(MintObj, building_id);
				ResBuilding smMint = smMintObj.GetComponent<ResBuilding>();
				smMint.InitialData();
				smMint.excel_id = 200u;
				smMint.auto_id = (uint)(mintInfo.BeginID + i);
				smMint.build_state = 3; //不能建造
				
				// Mint_Map is keyed by auto id as int, the same key the reply handlers build from
				// nAutoID fields.
				Mint_Map.Add((int)(mintInfo.BeginID + i),smMintObj);
			}
		}
	}

	void InitialMintState()
	{
		foreach (DictionaryEntry de in Mint_Map)
		{
			GameObject smMintObj = (GameObject)de.Value;
			ResBuilding smMint = smMintObj.GetComponent<ResBuilding>();
			
			smMint.build_state = 3; //不能建造
		}
	}
	
	/// <summary>
	/// Creates the resource tiles from the Res_Tile prefab under ResObj, one per entry in
	/// positionArray, each scaled to 0.3 and named Tile plus its index.
	/// </summary>
	void InitialResBuilding()
	{
		//初始化砂砾田
		Vector3[] positionArray = new Vector3[30];
		
		//第1层
		positionArray[0] = new Vector3(-493f, 118f, 0);
		
		//第2层
		positionArray[1] = new Vector3(-438f, 144f, 0);
		positionArray[2] = new Vector3(-441f, 87.8f, 0);
		
		//第3层
		positionArray[3] = new Vector3(-380f, 119f, 0);
		positionArray[4] = new Vector3(-321f, 147f, 0);
		positionArray[5] = new Vector3(-389f, 60f, 0);
		positionArray[6] = new Vector3(-328f, 91f, 0);
		
		//第4层
		positionArray[7] = new Vector3(-271.1f, 119.5f, 0);
		positionArray[8] = new Vector3(-241, 189.8f, 0);
		positionArray[9] = new Vector3(-232f, 255.4f, 0);
		positionArray[10] = new Vector3(-177.4f, 221.7f, 0);
		positionArray[11] = new Vector3(-123f, 250f, 0);
		positionArray[12] = new Vector3(-192.1f, 165f, 0);
		positionArray[13] = new Vector3(-129.8f, 196.7f, 0);
		positionArray[14] = new Vector3(-70.5f, 222.8f, 0);
		
		//第5层
		positionArray[15] = new Vector3(-344f, 16f, 0);
		positionArray[16] = new Vector3(-293f, -10f, 0);
		positionArray[17] = new Vector3(-265f, 58f, 0);
		positionArray[18] = new Vector3(-209.6f, 83.1f, 0);
		positionArray[19] = new Vector3(-211.1f, 30f, 0);
		positionArray[20] = new Vector3(-157.1f, 55.3f, 0);
		positionArray[21] = new Vector3(-118f, 131f, 0);
		positionArray[22] = new Vector3(-70f, 156f, 0);
		
		//第6层
		positionArray[23] = new Vector3(-64f, 104.1f, 0);
		positionArray[24] = new Vector3(-16.8f, 126.5f, 0);
		positionArray[25] = new Vector3(-3f, 187f, 0);
		positionArray[26] = new Vector3(49.2f, 159.4f, 0);
		
		//第7层
		positionArray[27] = new Vector3(-108f, 0f, 0);
		positionArray[28] = new Vector3(-40f, 34f, 0);
		positionArray[29] = new Vector3(26f, 72f, 0);

		// Tiles are keyed by auto id BeginID + i from the level-1 row of table key 100; if that
		// key is missing, Res_Map stays empty.
		Res_Map.Clear();
		if(CommonMB.BuildingInfo_Map.Contains((int)(100)))
		{
			BuildingInfo resInfo = U3dCmn.GetBuildingInfoFromMb(100,1);
			for(int i = 0; i < ResNum; i++)
			{
				//12.28 空砂砾田不请求数据，在城主等级升级时自行刷出砂砾田
				GameObject res = NGUITools.AddChild(ResObj,Res_Tile);
				string building_id = "Tile" + i;
				res.name = building_id;
				res.transform.localScale = new Vector3(0.3f,0.3f,1f);
				res.transform.localPosition = positionArray[i];
				ResBuilding resBuilding = res.GetComponent<ResBuilding>();
				resBuilding.InitialData();
				// excel_id is not set here, so a tile has no resource type until InitialTile,
				// InitialBuilding or ChangeResType gives it one.
				resBuilding.auto_id = (uint)(resInfo.BeginID + i);
				resBuilding.build_state = 3; //不能建造
				
				Res_Map.Add((int)(resInfo.BeginID + i),res);
			}
		}
	}
	
	/// <summary>
	/// Same reset as InitialMintState, applied to the resource tiles.
	/// </summary>
	void InitialResState()
	{
		foreach (DictionaryEntry de in Res_Map)
		{
			GameObject resObj = (GameObject)de.Value;
			ResBuilding res = resObj.GetComponent<ResBuilding>();
			
			res.build_state = 3; //不能建造
		}
	}

	/// <summary>
	/// Counts built slots of one kind: for 200 every mine with now_level above 0 counts, for 100,
	/// 101 or 102 only tiles whose excel_id matches and whose level is above 0. Any other value
	/// returns 0.
	/// </summary>
	public static int GetBuildingNum(int building_sort)
	{
		int num = 0;
		if (building_sort == 200) {
			foreach (DictionaryEntry de in Mint_Map) {
				GameObject jinkuangObj = (GameObject)de.Value;
				ResBuilding jinkuang = jinkuangObj.GetComponent<ResBuilding> ();
				
				if (jinkuang.now_level > 0) {
					num++;
				}
			}
		} 
		else if (building_sort == 100 || building_sort == 101 || building_sort == 102) 
		{
			foreach(DictionaryEntry de in Res_Map)
			{
				GameObject res = (GameObject)de.Value;
				ResBuilding res_building = res.GetComponent<ResBuilding>();
				if(res_building.excel_id == building_sort && res_building.now_level > 0)
				{
					num++;
				}
			}
		}
		return num;
	}
	
	public static int GetRipeJinKuangNum()
	{
		int num = 0;
		return num;
	}

	/// <summary>
	/// Instantiates the ShaoTaWin prefab and asks it to show itself through SendMessage.
	/// </summary>
	void OpenShaoTaWin()
	{
		GameObject child = U3dCmn.GetObjFromPrefab("ShaoTaWin");
		if (child != null) {
			child.SendMessage("RevealPanel");
		}
	}

	public void OpenWorkShopWin()
	{
		WorkShopObj.GetComponent<CityBuilding>().OpenWorkShopWin();
	}
	
	void OpenArmyInfoWin()
	{
		ArmyInfoWin.OpenWindow();
	}

	void OpenAircraftCarrierWin(){
		AircraftCarrierWin.OpenWindow ();
	}
	
	/// <summary>
	/// After the draw window opens and asks for the lottery, the draw button's pulsing tween is
	/// stopped and its scale reset.
	/// </summary>
	void OpenDrawWin()
	{
		GameObject child = DrawInfoWin.OpenWindow();
		if(child != null)
			child.GetComponent<DrawInfoWin>().GetDrawLottery();

		CloseDrawAnim ();
	}

	/// <summary>
	/// When the free-medal setting equals START_FREE_MEDAL, iPhone builds hide the button and ask
	/// FreeGemManager for data, while other platforms show it; any other setting hides the button.
	/// </summary>
	void ManageFreeGemBtn()
	{
		int show_free_medal = U3dCmn.GetCmnDefNum ((uint)CommonCmnDef.FREE_MEDAL_OPEN);
		if (show_free_medal == (int)FreeMedalConst.START_FREE_MEDAL) {

				if (Application.platform == RuntimePlatform.IPhonePlayer) {
				
					FreeGemBtn.SetActive (false);
					FreeGemManager.Instance.ReqFreeGemData ();
			
			}else{
					
					FreeGemBtn.SetActive (true);
			}
				
		} else {
			
				FreeGemBtn.SetActive (false);
		}
	}
	
	void OpenFreeGemWin()
	{
		GameObject child = FreeGemWin.OpenWindow();
	}

	void OpenEventWin()
	{
		EventWin.OpenWindow();
	}

	/// <summary>
	/// VPLaunchWin.OpenWindow must return an object here, since its result is used without a null
	/// check.
	/// </summary>
	void OpenVP()
	{
		GameObject child = VPLaunchWin.OpenWindow();
		VPLaunchWin vp_launch_win = child.GetComponent<VPLaunchWin>();
		vp_launch_win.InitialData();
	}

	/// <summary>
	/// Blocks the window below the level set by BOSSTOWER_OPEN and shows warning 265 with that
	/// level filled in; otherwise BTManager opens the stage window.
	/// </summary>
	void OpenWC()
	{
		int open_minLv = U3dCmn.GetCmnDefNum((uint)CommonCmnDef.BOSSTOWER_OPEN);
		if(CommonData.player_online_info.Level < open_minLv)
		{
			string message = string.Format(U3dCmn.GetWarnErrTipFromMB(265), open_minLv);
			U3dCmn.ShowWarnWindow(message);
			return ;
		}
		BTManager.instance.OpenBTStageWin();
	}

	void OpenItemsWin()
	{
		ItemsWin.OpenWindow();
	}

	void OpenMessageWin()
	{
		MessageWin.OpenWindow();
	}
	
	void OpenKingdomStatusWin()
	{
		KingdomStatusWin.OpenWindow();
	}
	
	/// <summary>
	/// The static flag is set before OpenWindow so the status window opens on its build panel.
	/// </summary>
	void OpenKingdomStatusBuildPanel()
	{
		KingdomStatusWin.show_build_panel = true;
		KingdomStatusWin.OpenWindow();
	}
	
	void OpenVIPInfoWin()
	{
		VIPInfoWin.OpenWindow();
	}
	
	void OpenEnergyWin()
	{
		GameObject child = UseItemWin.OpenWindow();
		if(child != null)
		{
			child.GetComponent<UseItemWin>().InitialEnergyData();
		}
	}
	
	/// <summary>
	/// Same level gate as OpenWC, using POINTARENA_OPEN and warning 301.
	/// </summary>
	public void OpenArenaWin()
	{
		int open_minLv = U3dCmn.GetCmnDefNum((uint)CommonCmnDef.POINTARENA_OPEN);
		if(CommonData.player_online_info.Level < open_minLv)
		{
			string message = string.Format(U3dCmn.GetWarnErrTipFromMB(301), open_minLv);
			U3dCmn.ShowWarnWindow(message);
			return ;
		}
		ArenaWin.OpenWindow();
	}

	/// <summary>
	/// Opening the limited shop also stops the box coroutine.
	/// </summary>
	public void OpenLimitShopWin()
	{
		LimitShopManager.Instance.OpenLimitShopWin();
		ShowBoxAnim (false);
	}

	public void OpenContinuesLoginWin()
	{
		QuestManager.Instance.ReqContinuesLoginReward(true);
	}
	
	void OpenRechargeWin()
	{
		RechargeWinApple.OpenWindow();
	}

	/// <summary>
	/// The reply is a header struct followed by nNum2 BuildingUnit records; the trailing bytes
	/// after the header are copied out and decoded as that array. A non-zero nRst1 drops the whole
	/// reply.
	/// </summary>
	public void ProcessBuidingList(byte[] buff)
	{
		STC_GAMECMD_GET_BUILDING_LIST_T tdata = DataConvert.ByteToStruct<STC_GAMECMD_GET_BUILDING_LIST_T>(buff);
		if(tdata.nRst1 != 0)
			return;
		
		int tdata_size = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GET_BUILDING_LIST_T>();
		int buff_size = buff.Length - tdata_size;
		byte[] buffer = new byte[buff_size];
		Array.Copy(buff,tdata_size,buffer,0,buff_size);
		
		STCCMD.BuildingUnit[] building_list = DataConvert.ByteToStructArray<STCCMD.BuildingUnit>(buffer,tdata.nNum2);
		
		// Each unit is routed by table id: fixed buildings get InitialData, barracks pick object 1
		// or 2 by auto id, and tiles and mines are found by auto id in their maps.
		for(int i = 0; i < building_list.Length; i ++)
		{
			switch(building_list[i].nExcelID2)
			{
			case (int)BuildingDefine.BUILDING_CASTLE:
				CastleObj.GetComponent<CityBuilding>().InitialData(building_list[i]);
				// The castle's level decides how many mine and tile slots are opened, so this runs
				// as soon as the castle record is seen.
				InitialResTile((int)building_list[i].nLevel3);
				break;
			case (int)BuildingDefine.BUILDING_UNIVERSITY:
				UniversityObj.GetComponent<CityBuilding>().InitialData(building_list[i]);
				break;
			case (int)BuildingDefine.BUILDING_BARRACK:
				if(building_list[i].nAutoID1 == (int)BuildingDefine.BARRACK_1)
					BarrackObj1.GetComponent<CityBuilding>().InitialData(building_list[i]);
				else if(building_list[i].nAutoID1 == (int)BuildingDefine.BARRACK_2)
					BarrackObj2.GetComponent<CityBuilding>().InitialData(building_list[i]);
				break;
			case (int)BuildingDefine.BUILDING_MAGAZEN:
				WareHouseObj.GetComponent<CityBuilding>().InitialData(building_list[i]);
				break;
			case (int)BuildingDefine.BUILDING_LABORATORY:
				WorkShopObj.GetComponent<CityBuilding>().InitialData(building_list[i]);
				break;
			// Carrier records are ignored.
			case (int)BuildingDefine.BULIDING_AIR_CARRIER:
				break;
			case (int)BuildingDefine.BULIDING_TRADE_STATION:
				MarketObj.GetComponent<CityBuilding>().InitialData(building_list[i]);
				break;
            case (int)BuildingDefine.BULIDING_MECH_PLANT:
				MechPlant.GetComponent<CityBuilding>().InitialData(building_list[i]);
                break;
            case (int)BuildingDefine.BUILDING_GOLDMINE:
			case (int)BuildingDefine.BUILDING_JUNMING:
			case (int)BuildingDefine.BUILDING_JUNYONG:
				// Hashtable's indexer returns null for an unknown key, so a record whose auto id
				// has no tile is skipped by the check below.
				GameObject res_tile = (GameObject)Res_Map[(int)building_list[i].nAutoID1];
				if(res_tile != null)
				{
					res_tile.GetComponent<ResBuilding>().InitialBuilding(building_list[i]);
				}
				break;
			case (int)BuildingDefine.BUILDING_QIANKUN:
				GameObject mint_tile = (GameObject)Mint_Map[(int)building_list[i].nAutoID1];
				if(mint_tile != null)
				{
					mint_tile.GetComponent<ResBuilding>().InitialBuilding(building_list[i]);
				}
				break;
			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Opens the first MintNum mine slots and the first ResNum tile slots that the castle level
	/// allows, counting from each kind's level-1 BeginID. With MintNum 3 and BeginID B, slots B,
	/// B+1 and B+2 get InitialTile. Both counts must stay within the slots built in Awake, since a
	/// missing key gives null and the GetComponent call then fails. A level absent from
	/// CastleInfo_Map changes nothing.
	/// </summary>
	public void InitialResTile(int castle_level)
	{
		if(CommonMB.CastleInfo_Map.Contains((uint)castle_level))
		{
			CastleInfo castle_info = (CastleInfo)CommonMB.CastleInfo_Map[(uint)castle_level];
			for(int i = 0; i < castle_info.MintNum; i ++)
			{
				int tile_id = (int)U3dCmn.GetBuildingInfoFromMb((int)BuildingDefine.BUILDING_QIANKUN,1).BeginID + i;
				GameObject res_tile = (GameObject)Mint_Map[tile_id];
				ResBuilding res = res_tile.GetComponent<ResBuilding>();
				res.InitialTile((uint)BuildingDefine.BUILDING_QIANKUN);
			}
			for(int i = 0; i < castle_info.ResNum; i ++)
			{
				int tile_id = (int)U3dCmn.GetBuildingInfoFromMb((int)BuildingDefine.BUILDING_GOLDMINE,1).BeginID + i;
				GameObject res_tile = (GameObject)Res_Map[tile_id];
				ResBuilding res = res_tile.GetComponent<ResBuilding>();
				res.InitialTile((uint)BuildingDefine.BUILDING_GOLDMINE);
			}
		}
	}

	/// <summary>
	/// Decodes nNum2 BuildingTEUnit records after the header and sends each one to its building as
	/// a TimeTeUnit with time still to go, then stores it in BuildingTeMap.
	/// </summary>
	public void ProcessBuidTeList(byte[] buff)
	{
		STC_GAMECMD_GET_BUILDING_TE_LIST_T tdata = DataConvert.ByteToStruct<STC_GAMECMD_GET_BUILDING_TE_LIST_T>(buff);
		if(tdata.nRst1 != 0)
			return;
		
		int tdata_size = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GET_BUILDING_TE_LIST_T>();
		int buff_size = buff.Length - tdata_size;
		byte[] buffer = new byte[buff_size];
		Array.Copy(buff,tdata_size,buffer,0,buff_size);
		
		BuildingTEUnit[] time_list = DataConvert.ByteToStructArray<BuildingTEUnit>(buffer,tdata.nNum2);
		
		for(int i = 0; i < time_list.Length; i ++)
		{
			switch(time_list[i].nExcelID5)
			{
			case (int)BuildingDefine.BUILDING_CASTLE:
				TimeTeUnit castle_te = new TimeTeUnit();
				castle_te.BuildState = time_list[i].nType7;
				castle_te.LeftTime = time_list[i].nLeftTime2;
				castle_te.TotalTime = time_list[i].nTotalTime3;
				castle_te.ExcelID = time_list[i].nExcelID5;
				castle_te.EventID = time_list[i].nEventID1;
				castle_te.AutoID = time_list[i].nAutoID4;
				CastleObj.GetComponent<CityBuilding>().InitialTimeTe(castle_te);
				break;
			case (int)BuildingDefine.BUILDING_UNIVERSITY:
				TimeTeUnit university_te = new TimeTeUnit();
				university_te.BuildState = time_list[i].nType7;
				university_te.LeftTime = time_list[i].nLeftTime2;
				university_te.TotalTime = time_list[i].nTotalTime3;
				university_te.ExcelID = time_list[i].nExcelID5;
				university_te.EventID = time_list[i].nEventID1;
				university_te.AutoID = time_list[i].nAutoID4;
				UniversityObj.GetComponent<CityBuilding>().InitialTimeTe(university_te);
				break;
			case (int)BuildingDefine.BUILDING_MAGAZEN:
				TimeTeUnit magazen_te = new TimeTeUnit();
				magazen_te.BuildState = time_list[i].nType7;
				magazen_te.LeftTime = time_list[i].nLeftTime2;
				magazen_te.TotalTime = time_list[i].nTotalTime3;
				magazen_te.ExcelID = time_list[i].nExcelID5;
				magazen_te.EventID = time_list[i].nEventID1;
				magazen_te.AutoID = time_list[i].nAutoID4;
				WareHouseObj.GetComponent<CityBuilding>().InitialTimeTe(magazen_te);
				break;
			case (int)BuildingDefine.BUILDING_LABORATORY:
				TimeTeUnit workshop_te = new TimeTeUnit();
				workshop_te.BuildState = time_list[i].nType7;
				workshop_te.LeftTime = time_list[i].nLeftTime2;
				workshop_te.TotalTime = time_list[i].nTotalTime3;
				workshop_te.ExcelID = time_list[i].nExcelID5;
				workshop_te.EventID = time_list[i].nEventID1;
				workshop_te.AutoID = time_list[i].nAutoID4;
				WorkShopObj.GetComponent<CityBuilding>().InitialTimeTe(workshop_te);
				break;
			case (int)BuildingDefine.BUILDING_BARRACK:
				TimeTeUnit armory_te = new TimeTeUnit();
				armory_te.BuildState = time_list[i].nType7;
				armory_te.LeftTime = time_list[i].nLeftTime2;
				armory_te.TotalTime = time_list[i].nTotalTime3;
				armory_te.ExcelID = time_list[i].nExcelID5;
				armory_te.EventID = time_list[i].nEventID1;
				armory_te.AutoID = time_list[i].nAutoID4;
				// Barrack timers reach object 1 or 2 by auto id; any other auto id is stored in
				// BuildingTeMap below without a building.
				if(armory_te.AutoID == (int)BuildingDefine.BARRACK_1)
					BarrackObj1.GetComponent<CityBuilding>().InitialTimeTe(armory_te);
				else if(armory_te.AutoID == (int)BuildingDefine.BARRACK_2)
					BarrackObj2.GetComponent<CityBuilding>().InitialTimeTe(armory_te);
				break;
			case (int)BuildingDefine.BUILDING_TRADE_STATION:
				TimeTeUnit market_te = new TimeTeUnit();
				market_te.BuildState = time_list[i].nType7;
				market_te.LeftTime = time_list[i].nLeftTime2;
				market_te.TotalTime = time_list[i].nTotalTime3;
				market_te.ExcelID = time_list[i].nExcelID5;
				market_te.EventID = time_list[i].nEventID1;
				market_te.AutoID = time_list[i].nAutoID4;
				MarketObj.GetComponent<CityBuilding>().InitialTimeTe(market_te);
				break;
            case (int)BuildingDefine.BULIDING_MECH_PLANT:
				TimeTeUnit mech_te = new TimeTeUnit();
				mech_te.BuildState = time_list[i].nType7;
				mech_te.LeftTime = time_list[i].nLeftTime2;
				mech_te.TotalTime = time_list[i].nTotalTime3;
				mech_te.ExcelID = time_list[i].nExcelID5;
				mech_te.EventID = time_list[i].nEventID1;
				mech_te.AutoID = time_list[i].nAutoID4;
				MechPlant.GetComponent<CityBuilding>().InitialTimeTe(mech_te);
                break;
            case (int)BuildingDefine.BUILDING_GOLDMINE:
			case (int)BuildingDefine.BUILDING_JUNMING:
			case (int)BuildingDefine.BUILDING_JUNYONG:
				// Tile and mine events are passed on only when the auto id is in the map, but they
				// still reach BuildingTeMap below either way.
				GameObject res_tile = (GameObject)Res_Map[(int)time_list[i].nAutoID4];
				if(res_tile != null)
				{
					TimeTeUnit res_te = new TimeTeUnit();
					res_te.BuildState = time_list[i].nType7;
					res_te.LeftTime = time_list[i].nLeftTime2;
					res_te.TotalTime = time_list[i].nTotalTime3;
					res_te.ExcelID = time_list[i].nExcelID5;
					res_te.EventID = time_list[i].nEventID1;
					res_te.AutoID = time_list[i].nAutoID4;
					res_tile.GetComponent<ResBuilding>().InitialTimeTe(res_te);
				}
				break;
			case (int)BuildingDefine.BUILDING_QIANKUN:
				GameObject mint_tile = (GameObject)Mint_Map[(int)time_list[i].nAutoID4];
				if(mint_tile != null)
				{
					TimeTeUnit mint_te = new TimeTeUnit();
					mint_te.BuildState = time_list[i].nType7;
					mint_te.LeftTime = time_list[i].nLeftTime2;
					mint_te.TotalTime = time_list[i].nTotalTime3;
					mint_te.ExcelID = time_list[i].nExcelID5;
					mint_te.EventID = time_list[i].nEventID1;
					mint_te.AutoID = time_list[i].nAutoID4;
					mint_tile.GetComponent<ResBuilding>().InitialTimeTe(mint_te);
				}
				break;
			default:
				break;
			}
			
			// Every record, even one whose table id has no case, is stored with nLeftTime2 made
			// absolute: 300 seconds left at local time 1000 is stored as 1300. A repeated event id
			// makes Add throw.
			BuildingTEUnit te_unit = time_list[i];
			te_unit.nLeftTime2 = (uint)(time_list[i].nLeftTime2 + DataConvert.DateTimeToInt(DateTime.Now));
			BuildingTeMap.Add(time_list[i].nEventID1, te_unit);
		}
		// The queue label is refreshed once, after all records are stored.
		ShowBuildingQueue ();
	}

	//处理建造排队事件
	public void ReqBuild(uint building_type, uint auto_id)
	{
		CTS_GAMECMD_BUILD_BUILDING_T c2sdata;
		c2sdata.nCmd1 = (byte)ConstDefineGM2.CMD_PLAYER;
		c2sdata.nGameCmd2 = (uint)CTS_GAMECMD_GAMECMD.CTS_GAMECMD_BUILD_BUILDING;
		c2sdata.nExcelID3 = building_type;
		c2sdata.nAutoID4 = auto_id;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_BUILD_BUILDING_T>(c2sdata);

		LoadingManager.instance.AddLoadingCmd((uint)CTS_GAMECMD_GAMECMD.CTS_GAMECMD_BUILD_BUILDING);
	}

	/// <summary>
	/// On success the resource cost is taken off, the target building starts its countdown, and a
	/// timer entry is added. The error branches show tips 58 or 59, or, for -11, the
	/// LackBuildQueueWin with the building's table id, level and auto id; other codes do nothing.
	/// </summary>
	public void ReqBuidRst(byte[] buff)
	{
		STC_GAMECMD_BUILD_BUILDING_T tdata = DataConvert.ByteToStruct<STC_GAMECMD_BUILD_BUILDING_T>(buff);
		switch(tdata.nRst1)
		{
		case 0:
			// The reply's three amounts are subtracted from the player's stock through
			// RefreshResource before any building is touched.
			RefreshResource(tdata.nIron8,tdata.nOil9,tdata.nSilicon10);
			
			switch(tdata.nExcelID4)
			{
			case (int)BuildingDefine.BUILDING_CASTLE:
				CastleObj.GetComponent<CityBuilding>().BuildBeginCountdown(tdata);
				break;
			case (int)BuildingDefine.BUILDING_UNIVERSITY:
				UniversityObj.GetComponent<CityBuilding>().BuildBeginCountdown(tdata);
				break;
			case (int)BuildingDefine.BUILDING_MAGAZEN:
				WareHouseObj.GetComponent<CityBuilding>().BuildBeginCountdown(tdata);
				break;
			case (int)BuildingDefine.BUILDING_LABORATORY:
				WorkShopObj.GetComponent<CityBuilding>().BuildBeginCountdown(tdata);
				break;
			case (int)BuildingDefine.BUILDING_BARRACK:
				if(tdata.nAutoID5 == (int)BuildingDefine.BARRACK_1)
					BarrackObj1.GetComponent<CityBuilding>().BuildBeginCountdown(tdata);
				else if(tdata.nAutoID5 == (int)BuildingDefine.BARRACK_2)
					BarrackObj2.GetComponent<CityBuilding>().BuildBeginCountdown(tdata);
				break;
			case (int)BuildingDefine.BUILDING_TRADE_STATION:
				MarketObj.GetComponent<CityBuilding>().BuildBeginCountdown(tdata);
				break;
			case (int)BuildingDefine.BULIDING_MECH_PLANT:
				MechPlant.GetComponent<CityBuilding>().BuildBeginCountdown(tdata);
				break;
			case (int)BuildingDefine.BUILDING_QIANKUN:
				GameObject mint_obj = (GameObject)Mint_Map[(int)tdata.nAutoID5];
				if(mint_obj != null)
				{
					mint_obj.GetComponent<ResBuilding>().BuildBeginCountdown(tdata);
				}
				break;
			case (int)BuildingDefine.BUILDING_GOLDMINE:
			case (int)BuildingDefine.BUILDING_JUNMING:
			case (int)BuildingDefine.BUILDING_JUNYONG:
				GameObject res_tile = (GameObject)Res_Map[(int)tdata.nAutoID5];
				if(res_tile != null)
				{
					res_tile.GetComponent<ResBuilding>().BuildBeginCountdown(tdata);
				}
				break;
			default:
				break;
			}
			
			// The entry is built from the reply, with the end time as use time plus the local
			// clock, matching how ProcessBuidTeList stores entries.
			BuildingTEUnit te_unit;
			te_unit = new BuildingTEUnit();
			te_unit.nEventID1 = tdata.nEventID2;
			te_unit.nLeftTime2 = (uint)(tdata.nUseTime3 + DataConvert.DateTimeToInt(DateTime.Now));
			te_unit.nTotalTime3 = tdata.nUseTime3;
			te_unit.nAutoID4 = tdata.nAutoID5;
			te_unit.nExcelID5 = tdata.nExcelID4;
			te_unit.nLevel6 = tdata.nLevel6;
			te_unit.nType7 = tdata.nType7;
			
			BuildingTeMap.Add(te_unit.nEventID1, te_unit);
			// The kingdom status window reloads and the queue label is updated after the new entry
			// is counted.
			U3dCmn.SendMessage("KingdomStatus/KingdomStatusWin", "InitialData", null);
			ShowBuildingQueue();
			break;
		case -20:
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(58));
			break;
		case -10:
		case -5:
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(59));
			break;
		case -11:
			GameObject child = LackBuildQueueWin.OpenWindow();
			if(child != null)
			{
				child.GetComponent<LackBuildQueueWin>().InitialData(tdata.nExcelID4,tdata.nLevel6,tdata.nAutoID5);
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Remembers the target, then sends at once during newbie guide step 3 while quest 4 is
	/// unfinished; otherwise tip 476 is shown in a confirm box whose callback is SureInstantBuild.
	/// </summary>
	public void ReqInstantBuild(uint building_type, uint auto_id)
	{
		now_building_type = building_type;
		now_build_auto_id = auto_id;
		if (CommonData.player_online_info.NewbieGuideStep == 3 && !NewbieQuestManager.Instance.CheckFinishQuest (4, 0)) {
			SureInstantBuild (null);
		}else{
			
			string message = U3dCmn.GetWarnErrTipFromMB (476);
			PopConfirmWin.instance.ShowPopWin (message, SureInstantBuild);
		}
	}
	
	/// <summary>
	/// Reads the target from now_building_type and now_build_auto_id, so it has to run after
	/// ReqInstantBuild has set them; the obj argument is not used.
	/// </summary>
	public void SureInstantBuild(GameObject obj)
	{
		CTS_GAMECMD_DIRECT_BUILD_BUILDING_T c2sdata;
		c2sdata.nCmd1 = (byte)ConstDefineGM2.CMD_PLAYER;
		c2sdata.nGameCmd2 = (uint)CTS_GAMECMD_GAMECMD.CTS_GAMECMD_DIRECT_BUILD_BUILDING;
		c2sdata.nExcelID3 = now_building_type;
		c2sdata.nAutoID4 = now_build_auto_id;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_DIRECT_BUILD_BUILDING_T>(c2sdata);

		LoadingManager.instance.AddLoadingCmd((uint)CTS_GAMECMD_GAMECMD.CTS_GAMECMD_DIRECT_BUILD_BUILDING);
	}
	
	/// <summary>
	/// On success the diamond cost is taken off and the building is finished straight away. No
	/// BuildingTeMap entry is added or removed here. The result then goes to BuildFinishCallBack
	/// and to a prompt chosen by nType5.
	/// </summary>
	public void ReqInstantBuildRst(byte[] buff)
	{
		STC_GAMECMD_DIRECT_BUILD_BUILDING_T tdata = DataConvert.ByteToStruct<STC_GAMECMD_DIRECT_BUILD_BUILDING_T>(buff);
		
		switch(tdata.nRst1)
		{
		case 0:
			CommonData.player_online_info.Diamond -= tdata.nDiamond4;
			PlayerInfoManager.instance.RefreshPlayerDataUI();
			switch(tdata.nExcelID2)
			{
			case (int)BuildingDefine.BUILDING_CASTLE:
				CastleObj.GetComponent<CityBuilding>().BuildFinish();
				// After the castle finishes, tiles are reopened for the level in the static
				// CastleLevel, and the second barrack is refreshed.
				InitialResTile((int)CastleLevel);
				BarrackObj2.GetComponent<CityBuilding>().RefreshBarrack2();
				break;
			case (int)BuildingDefine.BUILDING_UNIVERSITY:
				UniversityObj.GetComponent<CityBuilding>().BuildFinish();
				break;
			case (int)BuildingDefine.BUILDING_BARRACK:
				if(tdata.nAutoID3 == (int)BuildingDefine.BARRACK_1)
					BarrackObj1.GetComponent<CityBuilding>().BuildFinish();
				else if(tdata.nAutoID3 == (int)BuildingDefine.BARRACK_2)
					BarrackObj2.GetComponent<CityBuilding>().BuildFinish();
				break;
			case (int)BuildingDefine.BUILDING_MAGAZEN:
				WareHouseObj.GetComponent<CityBuilding>().BuildFinish();
				break;
			case (int)BuildingDefine.BUILDING_LABORATORY:
				WorkShopObj.GetComponent<CityBuilding>().BuildFinish();
				break;
			case (int)BuildingDefine.BUILDING_TRADE_STATION:
				MarketObj.GetComponent<CityBuilding>().BuildFinish();
				break;
			case (int)BuildingDefine.BULIDING_MECH_PLANT:
				MechPlant.GetComponent<CityBuilding>().BuildFinish();
				break;
			case (int)BuildingDefine.BUILDING_QIANKUN:
				GameObject mint_obj = (GameObject)Mint_Map[(int)tdata.nAutoID3];
				if(mint_obj != null)
				{
					mint_obj.GetComponent<ResBuilding>().BuildFinish(tdata.nExcelID2);
				}
				break;

			case (int)BuildingDefine.BUILDING_GOLDMINE:
			case (int)BuildingDefine.BUILDING_JUNMING:
			case (int)BuildingDefine.BUILDING_JUNYONG:
				GameObject res_tile = (GameObject)Res_Map[(int)tdata.nAutoID3];
				if(res_tile != null)
				{
					res_tile.GetComponent<ResBuilding>().BuildFinish(tdata.nExcelID2);
				}
				break;
			default:
				break;
			}

			if(BuildFinishCallBack != null)
			{
				BuildFinishCallBack(tdata.nAutoID3);
			}
			
			BuildingDesc building_desc = U3dCmn.GetBuildingDescFromMb((int)tdata.nExcelID2);
			// nType5 picks the prompt: 1 uses tip 233, 2 uses tip 234, each with the building's
			// name filled in; other values show nothing.
			if(tdata.nType5 == 1)
			{
				U3dCmn.ShowPromptWindow(true,string.Format(U3dCmn.GetWarnErrTipFromMB(233), building_desc.Name));
			}
			else if(tdata.nType5 == 2)
			{
				U3dCmn.ShowPromptWindow(true,string.Format(U3dCmn.GetWarnErrTipFromMB(234), building_desc.Name));
			}
			break;
		case -11: //钻石不足
			U3dCmn.ShowRechargePromptWindow();
			break;
		case -10:
		case -5:
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(59));
			break;
		default:
			break;
		}
	}

	//取消建造事件
	public void CancelBuild(ulong event_id)
	{
		CTS_GAMECMD_CANCEL_BUILD_BUILDING_T c2sdata;
		c2sdata.nCmd1 = (byte)ConstDefineGM2.CMD_PLAYER;
		c2sdata.nGameCmd2 = (uint)CTS_GAMECMD_GAMECMD.CTS_GAMECMD_CANCEL_BUILD_BUILDING;
		c2sdata.nEventID3 = event_id;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_CANCEL_BUILD_BUILDING_T>(c2sdata);

		LoadingManager.instance.AddLoadingCmd((uint)CTS_GAMECMD_GAMECMD.CTS_GAMECMD_CANCEL_BUILD_BUILDING);
	}
	
	/// <summary>
	/// On success the building gets its cancel result and the event is removed from BuildingTeMap;
	/// removing an id that is not present does nothing. Any non-zero result is ignored.
	/// </summary>
	public void CancelBuildRst(byte[] buff)
	{
		STC_GAMECMD_CANCEL_BUILD_BUILDING_T tdata = DataConvert.ByteToStruct<STC_GAMECMD_CANCEL_BUILD_BUILDING_T>(buff);
		
		switch(tdata.nRst1)
		{
		case 0:
			switch(tdata.nExcelID3)
			{
			case (int)BuildingDefine.BUILDING_CASTLE:
				CastleObj.GetComponent<CityBuilding>().CancelBuildRst(tdata.nExcelID3);
				break;
			case (int)BuildingDefine.BUILDING_MAGAZEN:
				WareHouseObj.GetComponent<CityBuilding>().CancelBuildRst(tdata.nExcelID3);
				break;
			case (int)BuildingDefine.BUILDING_LABORATORY:
				WorkShopObj.GetComponent<CityBuilding>().CancelBuildRst(tdata.nExcelID3);
				break;
			case (int)BuildingDefine.BUILDING_BARRACK:
				if(tdata.nAutoID4 == (int)BuildingDefine.BARRACK_1)
					BarrackObj1.GetComponent<CityBuilding>().CancelBuildRst(tdata.nExcelID3);
				else if(tdata.nAutoID4 == (int)BuildingDefine.BARRACK_2)
					BarrackObj2.GetComponent<CityBuilding>().CancelBuildRst(tdata.nExcelID3);
				break;
			case (int)BuildingDefine.BUILDING_UNIVERSITY:
				UniversityObj.GetComponent<CityBuilding>().CancelBuildRst(tdata.nExcelID3);
				break;
			case (int)BuildingDefine.BUILDING_TRADE_STATION:
				MarketObj.GetComponent<CityBuilding>().CancelBuildRst(tdata.nExcelID3);
				break;
			case (int)BuildingDefine.BULIDING_MECH_PLANT:
				MechPlant.GetComponent<CityBuilding>().CancelBuildRst(tdata.nExcelID3);
				break;
			case (int)BuildingDefine.BUILDING_QIANKUN:
				GameObject mint_obj = (GameObject)Mint_Map[(int)tdata.nAutoID4];
				if(mint_obj != null)
				{
					mint_obj.GetComponent<ResBuilding>().CancelBuildRst(tdata.nExcelID3);
				}
				break;
			case (int)BuildingDefine.BUILDING_GOLDMINE:
			case (int)BuildingDefine.BUILDING_JUNMING:
			case (int)BuildingDefine.BUILDING_JUNYONG:
				GameObject res_tile = (GameObject)Res_Map[(int)tdata.nAutoID4];
				if(res_tile != null)
				{
					res_tile.GetComponent<ResBuilding>().CancelBuildRst(tdata.nExcelID3);
				}
				break;
			default:
				break;
			}
			
			BuildingTeMap.Remove(tdata.nEventID2);
			U3dCmn.SendMessage("KingdomStatus/KingdomStatusWin", "InitialData", null);
			ShowBuildingQueue();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Only an auto id is sent; DestroyBuildingRst acts only on resource tiles.
	/// </summary>
	public void DestroyBuilding(uint auto_id)
	{
		CTS_GAMECMD_DESTROY_BUILDING_T c2sdata;
		c2sdata.nCmd1 = (byte)ConstDefineGM2.CMD_PLAYER;
		c2sdata.nGameCmd2 = (uint)CTS_GAMECMD_GAMECMD.CTS_GAMECMD_DESTROY_BUILDING;
		c2sdata.nAutoID3 = auto_id;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_DESTROY_BUILDING_T>(c2sdata);

		LoadingManager.instance.AddLoadingCmd((uint)CTS_GAMECMD_GAMECMD.CTS_GAMECMD_DESTROY_BUILDING);
	}
	
	/// <summary>
	/// Only tiles in Res_Map react to a successful destroy; results for other table ids or failures
	/// pass silently.
	/// </summary>
	public void DestroyBuildingRst(byte[] buff)
	{
		STC_GAMECMD_DESTROY_BUILDING_T tdata = DataConvert.ByteToStruct<STC_GAMECMD_DESTROY_BUILDING_T>(buff);
		
		switch(tdata.nRst1)
		{
		case 0:
			switch(tdata.nExcelID2)
			{
			case (int)BuildingDefine.BUILDING_GOLDMINE:
			case (int)BuildingDefine.BUILDING_JUNMING:
			case (int)BuildingDefine.BUILDING_JUNYONG:
				GameObject res_tile = (GameObject)Res_Map[(int)tdata.nAutoID3];
				if(res_tile != null)
				{
					res_tile.GetComponent<ResBuilding>().DestroyBuildingRst(tdata.nExcelID2);
				}
				break;
			default:
				break;
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Handles a timer the server reports as finished: the event is dropped from BuildingTeMap and
	/// the label refreshed first, then the building finishes, then the callback, status window and
	/// prompt follow, the prompt chosen by nType5 as in ReqInstantBuildRst.
	/// </summary>
	public void ProcessBuidFinish(byte[] buff)
	{
		STC_GAMECMD_BUILDING_TE_T te_data = DataConvert.ByteToStruct<STC_GAMECMD_BUILDING_TE_T>(buff);
		BuildingTeMap.Remove(te_data.nEventID1);
		ShowBuildingQueue();
		switch(te_data.nExcelID3)
		{
		case (int)BuildingDefine.BUILDING_CASTLE:
			CastleObj.GetComponent<CityBuilding>().BuildFinish();
			InitialResTile((int)CastleLevel);
			BarrackObj2.GetComponent<CityBuilding>().RefreshBarrack2();
			break;
		case (int)BuildingDefine.BUILDING_BARRACK:
			if(te_data.nAutoID2 == (int)BuildingDefine.BARRACK_1)
				BarrackObj1.GetComponent<CityBuilding>().BuildFinish();
			else if(te_data.nAutoID2 == (int)BuildingDefine.BARRACK_2)
				BarrackObj2.GetComponent<CityBuilding>().BuildFinish();
			break;
		case (int)BuildingDefine.BUILDING_UNIVERSITY:
			UniversityObj.GetComponent<CityBuilding>().BuildFinish();
			break;
		case (int)BuildingDefine.BUILDING_MAGAZEN:
			WareHouseObj.GetComponent<CityBuilding>().BuildFinish();
			break;
		case (int)BuildingDefine.BUILDING_LABORATORY:
			WorkShopObj.GetComponent<CityBuilding>().BuildFinish();
			break;
		case (int)BuildingDefine.BUILDING_TRADE_STATION:
			MarketObj.GetComponent<CityBuilding>().BuildFinish();
			break;
		case (int)BuildingDefine.BULIDING_MECH_PLANT:
			MechPlant.GetComponent<CityBuilding>().BuildFinish();
			break;
		case (int)BuildingDefine.BUILDING_QIANKUN:
			GameObject mint_obj = (GameObject)Mint_Map[(int)te_data.nAutoID2];
			if(mint_obj != null)
			{
				mint_obj.GetComponent<ResBuilding>().BuildFinish(te_data.nExcelID3);
			}
			break;
		case (int)BuildingDefine.BUILDING_GOLDMINE:
		case (int)BuildingDefine.BUILDING_JUNMING:
		case (int)BuildingDefine.BUILDING_JUNYONG:
			GameObject res_tile = (GameObject)Res_Map[(int)te_data.nAutoID2];
			if(res_tile != null)
			{
				res_tile.GetComponent<ResBuilding>().BuildFinish(te_data.nExcelID3);
			}
			break;
		default:
			break;
		}
		
		if(BuildFinishCallBack != null)
		{
			BuildFinishCallBack(te_data.nAutoID2);
		}
		
		U3dCmn.SendMessage("KingdomStatus/KingdomStatusWin", "InitialData", null);
		
		BuildingDesc building_desc = U3dCmn.GetBuildingDescFromMb((int)te_data.nExcelID3);
		if(te_data.nType5 == 1)
		{
			U3dCmn.ShowPromptWindow(true,string.Format(U3dCmn.GetWarnErrTipFromMB(233), building_desc.Name));
		}
		else if(te_data.nType5 == 2)
		{
			U3dCmn.ShowPromptWindow(true,string.Format(U3dCmn.GetWarnErrTipFromMB(234), building_desc.Name));
		}


	}
	
	/// <summary>
	/// Shortens a running event by acc_time seconds. The stored end time moves earlier (1300 minus
	/// 100 gives 1200), and the time left shown is end minus the local clock, floored at 0: at
	/// local time 1000 that is 200. Unknown event ids do nothing.
	/// </summary>
	public void ProcessAcceRst(ulong event_id, uint acc_time)
	{
		if(BuildingTeMap.Contains(event_id))
		{
			BuildingTEUnit te_unit = (BuildingTEUnit)BuildingTeMap[event_id];
			// nLeftTime2 is unsigned, so an acc_time larger than the stored end time wraps round
			// instead of going negative.
			te_unit.nLeftTime2 = te_unit.nLeftTime2 - acc_time;
			// BuildingTEUnit is a struct read out as a copy, so it must be written back for the
			// change to stay in the map.
			BuildingTeMap[event_id] = te_unit;
			
			//更新battle 建造队列上显示的时间
			TimeTeUnit temp_te_unit = new TimeTeUnit();
			temp_te_unit.BuildState = te_unit.nType7;
			int left_time = (int)te_unit.nLeftTime2 - DataConvert.DateTimeToInt(DateTime.Now);
			temp_te_unit.LeftTime = (uint)(left_time > 0 ? left_time : 0) ;
			temp_te_unit.TotalTime = te_unit.nTotalTime3;
			temp_te_unit.ExcelID = te_unit.nExcelID5;
			temp_te_unit.EventID = te_unit.nEventID1;
			temp_te_unit.AutoID = te_unit.nAutoID4;
			
			
			//建筑相关window中的显示
			BuildingStateInfo build_state;
			build_state.ExcelID = te_unit.nExcelID5;
			build_state.AutoID = te_unit.nAutoID4;
			build_state.Level = te_unit.nLevel6;
			build_state.BuildState = te_unit.nType7;
			build_state.BuildEndTime = (int)te_unit.nLeftTime2;
			build_state.BuildTotalTime = (int)te_unit.nTotalTime3;
			build_state.EventID = te_unit.nEventID1;
			
			// Besides the city object, the matching open window gets the new BuildingStateInfo
			// through SendMessage, so a window on screen also shows the shorter time.
			switch(te_unit.nExcelID5)
			{
			case (int)BuildingDefine.BUILDING_CASTLE:
				CastleObj.GetComponent<CityBuilding>().InitialTimeTe(temp_te_unit);
				U3dCmn.SendMessage("Building/CastleInfoWin", "InitialData", build_state);
				break;
			case (int)BuildingDefine.BUILDING_BARRACK:
				if(temp_te_unit.AutoID == (int)BuildingDefine.BARRACK_1)
					BarrackObj1.GetComponent<CityBuilding>().InitialTimeTe(temp_te_unit);
				else if(temp_te_unit.AutoID == (int)BuildingDefine.BARRACK_2)
					BarrackObj2.GetComponent<CityBuilding>().InitialTimeTe(temp_te_unit);
				U3dCmn.SendMessage("Army/BarrackWin", "InitialData", build_state);
				break;
			case (int)BuildingDefine.BUILDING_UNIVERSITY:
				UniversityObj.GetComponent<CityBuilding>().InitialTimeTe(temp_te_unit);
				U3dCmn.SendMessage("Technology/UniversityWin", "InitialData", build_state);
				break;
			case (int)BuildingDefine.BUILDING_MAGAZEN:
				WareHouseObj.GetComponent<CityBuilding>().InitialTimeTe(temp_te_unit);
				U3dCmn.SendMessage("Building/WareHouseInfoWin", "InitialData", build_state);
				break;
			case (int)BuildingDefine.BUILDING_LABORATORY:
				WorkShopObj.GetComponent<CityBuilding>().InitialTimeTe(temp_te_unit);
				U3dCmn.SendMessage("Workshop/WorkshopWin", "InitialData", build_state);
				break;
			case (int)BuildingDefine.BUILDING_TRADE_STATION:
				MarketObj.GetComponent<CityBuilding>().InitialTimeTe(temp_te_unit);
				U3dCmn.SendMessage("Market/MarketWin", "InitialData", build_state);
				break;
			case (int)BuildingDefine.BULIDING_MECH_PLANT:
				MechPlant.GetComponent<CityBuilding>().InitialTimeTe(temp_te_unit);
				U3dCmn.SendMessage("Mech/MechPlantWin", "InitialData", build_state);
				break;
			case (int)BuildingDefine.BUILDING_QIANKUN:
				GameObject res_obj = (GameObject)Mint_Map[(int)te_unit.nAutoID4];
				if(res_obj != null)
				{
					res_obj.GetComponent<ResBuilding>().InitialTimeTe(temp_te_unit);
					U3dCmn.SendMessage("Building/ResBuildingInfoWin", "InitialData", build_state);
				}
				break;
			case (int)BuildingDefine.BUILDING_GOLDMINE:
			case (int)BuildingDefine.BUILDING_JUNMING:
			case (int)BuildingDefine.BUILDING_JUNYONG:
				GameObject res_tile = (GameObject)Res_Map[(int)te_unit.nAutoID4];
				if(res_tile != null)
				{
					res_tile.GetComponent<ResBuilding>().InitialTimeTe(temp_te_unit);
					U3dCmn.SendMessage("Building/ResBuildingInfoWin", "InitialData", build_state);
				}
				break;
			default:
				break;
			}
			U3dCmn.SendMessage("KingdomStatus/KingdomStatusWin", "InitialData", null);
		}
	}

	/// <summary>
	/// Takes the given amounts off the player's iron, oil and silicon, then redraws the player data
	/// UI.
	/// </summary>
	public void RefreshResource(uint iron, uint oil, uint silicon)
	{
		CommonData.player_online_info.Iron -= iron;
		CommonData.player_online_info.Oil -= oil;
		CommonData.player_online_info.Silicon -= silicon;
		PlayerInfoManager.instance.RefreshPlayerDataUI();
	}

	public void AddBuildingListOut(byte[] buff)
	{
	}

	public void OpenSettingWin()
	{
		SettingWin.OpenWindow();
	}
	
	public void OpenJinKuangExplainWin()
	{
		GameObject child = U3dCmn.GetObjFromPrefab("BulletinWin");
		if (child != null) {
			
			InstanceMBInfo tInfo = (InstanceMBInfo)CommonMB.InstanceMBInfo_Map[2u];
			child.GetComponent<BulletinWin>().title_label.text = tInfo.mode;
			child.GetComponent<BulletinWin>().text_label.text = tInfo.Rule1;
			child.SendMessage("RevealPanel");
		}
	}

	/// <summary>
	/// Sends only the command header; BeginWorldTimeCutDown handles the reply.
	/// </summary>
	public void GetWorldTime()
	{
		CTS_GAMECMD_GET_SERVER_TIME_T c2sdata;
		c2sdata.nCmd1 = (byte)ConstDefineGM2.CMD_PLAYER;
		c2sdata.nGameCmd2 = (uint)CTS_GAMECMD_GAMECMD.CTS_GAMECMD_GET_SERVER_TIME;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_GET_SERVER_TIME_T>(c2sdata);
	}
	
	/// <summary>
	/// Stores the offset between local and server clocks: local 5000 against server 4990 gives 10.
	/// The named coroutine is stopped before it is started so that repeated replies never leave two
	/// loops writing the label.
	/// </summary>
	public void BeginWorldTimeCutDown(byte[] buff)
	{
		STC_GAMECMD_GET_SERVER_TIME_T tdata = DataConvert.ByteToStruct<STC_GAMECMD_GET_SERVER_TIME_T>(buff);
		WorldTimeModify = DataConvert.DateTimeToInt(DateTime.Now) - tdata.nTime1;
		TimeOffset = tdata.nTimeIntervalLocalToGMT2;
		StopCoroutine("WorldTimeCutDown");
		WorldTime.gameObject.SetActive(true);
		StartCoroutine("WorldTimeCutDown");
	}
	
	/// <summary>
	/// Writes the estimated server time to the label every 2 seconds: with offset 10, local 5004
	/// shows as 4994. It runs until StopCoroutine.
	/// </summary>
	IEnumerator WorldTimeCutDown()
	{
		do
		{
			uint world_time = (uint)(DataConvert.DateTimeToInt(DateTime.Now) - WorldTimeModify);
			WorldTime.text = DataConvert.WorldTimeIntStr(world_time);

			yield return new WaitForSeconds(2f);
		}while(true);
	}

	void OpenMoreGame()
	{
		IsOpenMoreGame = true;
		// The int overload of Random.Range leaves out the upper bound, so the count is 1 to 4.
		UnreadNum = UnityEngine.Random.Range (1, 5);
		RefreshMoreGame ();
	}

	void RefreshMoreGame()
	{
	}

	void OpenTradeMarketWin()
	{
		U3dCmn.ShowWarnWindow (U3dCmn.GetWarnErrTipFromMB (264));
	}

	/// <summary>
	/// Adds up production from every tile and mine whose excel_id matches type, then adds the
	/// castle's base figure for that type times 60. Two iron tiles at 100 each with IronProduce 5
	/// give 200 + 300 = 500. The castle part is skipped when its level is not in CastleInfo_Map or
	/// type matches none of the four kinds.
	/// </summary>
	public uint CalResProduction(uint type)
	{
		uint production = 0;
		
		foreach (DictionaryEntry de in Res_Map)
		{
			GameObject resObj = (GameObject)de.Value;
			ResBuilding res = resObj.GetComponent<ResBuilding>();
			
			if (res.excel_id == type) {
				production += res.production;
			}
		}

		foreach (DictionaryEntry de in Mint_Map)
		{
			GameObject mintObj = (GameObject)de.Value;
			ResBuilding mint = mintObj.GetComponent<ResBuilding>();
			
			if (mint.excel_id == type) {
				production += mint.production;
			}
		}
		
		uint castle_level = CastleObj.GetComponent<CityBuilding>().now_level;
		if (CommonMB.CastleInfo_Map.Contains ((uint)castle_level)) {
			CastleInfo castleInfo = (CastleInfo)(CommonMB.CastleInfo_Map [(uint)castle_level]);
			if (type == (int)BuildingDefine.BUILDING_GOLDMINE) {
				production += castleInfo.IronProduce * 60;
			} else if (type == (int)BuildingDefine.BUILDING_JUNMING) {
				production += castleInfo.OilProduce * 60;
			}else if (type == (int)BuildingDefine.BUILDING_JUNYONG ){
				production += castleInfo.SiliconProduce * 60;
			}else if (type == (int)BuildingDefine.BUILDING_QIANKUN){
				production += castleInfo.GoldProduce *60;
			}
		}
		
		return production;
	}
	
	/// <summary>
	/// Adds up matching tile and mine capacity, then the castle's cap for that type. The
	/// warehouse's Storage is added at the end for any type, whenever WareHouseLevel is in the
	/// table.
	/// </summary>
	public uint CalResCapacity(uint type)
	{
		uint capacity = 0;
		
		foreach (DictionaryEntry de in Res_Map)
		{
			GameObject resObj = (GameObject)de.Value;
			ResBuilding res = resObj.GetComponent<ResBuilding>();
			
			if (res.excel_id == type) {
				capacity += res.capacity;
			}
		}

		foreach (DictionaryEntry de in Mint_Map)
		{
			GameObject mintObj = (GameObject)de.Value;
			ResBuilding mint = mintObj.GetComponent<ResBuilding>();
			
			if (mint.excel_id == type) {
				capacity += mint.capacity;
			}
		}
		
		uint castle_level = CastleObj.GetComponent<CityBuilding>().now_level;
		if (CommonMB.CastleInfo_Map.Contains ((uint)castle_level)) {
			CastleInfo castleInfo = (CastleInfo)(CommonMB.CastleInfo_Map [(uint)castle_level]);
			if (type == (int)BuildingDefine.BUILDING_GOLDMINE) {
				capacity += castleInfo.IronCap;
			} else if (type == (int)BuildingDefine.BUILDING_JUNMING) {
				capacity += castleInfo.OilCap;
            } else if (type == (int)BuildingDefine.BUILDING_JUNYONG)
            {
				capacity += castleInfo.SiliconCap;
			} else if (type == (int)BuildingDefine.BUILDING_QIANKUN) {
				capacity += castleInfo.GoldCap;
			}		
		}
		
		if (CommonMB.WareHouseInfo_Map.Contains ((uint)WareHouseLevel)) {
			WareHouseInfo wareHouse = (WareHouseInfo)(CommonMB.WareHouseInfo_Map [(uint)WareHouseLevel]);
			capacity += wareHouse.Storage;
		}
		return capacity;
	}

	/// <summary>
	/// The list always starts with castle, two barracks, warehouse, university, workshop and market
	/// in that order. The mech plant is included only when its server control value is non-zero,
	/// and mines and tiles follow only when their level is above 0.
	/// </summary>
	public List<BuildingStateInfo> GetAllBuildingState()
	{
		List<BuildingStateInfo> all_building_state = new List<BuildingStateInfo>();
		all_building_state.Add(CastleObj.GetComponent<CityBuilding>().GetBuildingStateInfo());
		all_building_state.Add(BarrackObj1.GetComponent<CityBuilding>().GetBuildingStateInfo());
		all_building_state.Add(BarrackObj2.GetComponent<CityBuilding>().GetBuildingStateInfo());
		all_building_state.Add(WareHouseObj.GetComponent<CityBuilding>().GetBuildingStateInfo());
		all_building_state.Add(UniversityObj.GetComponent<CityBuilding>().GetBuildingStateInfo());
		all_building_state.Add(WorkShopObj.GetComponent<CityBuilding>().GetBuildingStateInfo());
		all_building_state.Add(MarketObj.GetComponent<CityBuilding>().GetBuildingStateInfo());

		uint mechpantOpen = U3dCmn.GetServerControl((uint)ServerControlCmnDef.MECHPANT).Value;
		if (mechpantOpen != 0) {
			all_building_state.Add (MechPlant.GetComponent<CityBuilding>().GetBuildingStateInfo());
		}
		foreach (DictionaryEntry de in Mint_Map)
		{
			GameObject mintObj = (GameObject)de.Value;
			BuildingStateInfo building_state = mintObj.GetComponent<ResBuilding>().GetBuildingStateInfo();
			if (building_state.Level > 0) {
				all_building_state.Add(building_state);
			}
		}
		
		foreach (DictionaryEntry de in Res_Map)
		{
			GameObject resObj = (GameObject)de.Value;
			BuildingStateInfo building_state = resObj.GetComponent<ResBuilding>().GetBuildingStateInfo();
			if (building_state.Level > 0) {
				all_building_state.Add(building_state);
			}
		}
		return all_building_state;
	}

	/// <summary>
	/// Checks the requirements for reaching level + 1. Unless the row's BeginID is 1, the castle
	/// must already be at that target level, so taking a building to level 4 needs CastleLevel 4 or
	/// more. Then iron, oil and silicon must each cover the row's cost. The first shortfall returns
	/// false.
	/// </summary>
	public bool CheckCanBuild(uint excel_id, uint level)
	{
		BuildingInfo building_info = U3dCmn.GetBuildingInfoFromMb((int)excel_id,(int)level+1);
		bool is_build = true;
		uint now_data = 0;
		uint need_data = 0;
		
		//判断主城等级
		if(building_info.BeginID != 1)
		{
			now_data = CastleLevel;
			need_data = level + 1;
			if(now_data < need_data)
			{
				return false;
			}
		}
		
		//判断铁矿
		now_data = CommonData.player_online_info.Iron;
		need_data = (uint)building_info.Iron;
		if(now_data < need_data)
		{
			return false;
		}
		
		//判断油矿
		now_data = CommonData.player_online_info.Oil;
		need_data = (uint)building_info.Oil;
		if(now_data < need_data)
		{
			return false;
		}
		
		//判断硅矿
		now_data = CommonData.player_online_info.Silicon;
		need_data = (uint)building_info.Silicon;
		if(now_data < need_data)
		{
			return false;
		}
		
		return is_build;
	}
	
	public void OpenBarrackWin(uint AutoID)
	{
		if(AutoID == (int)BuildingDefine.BARRACK_1)
			BarrackObj1.GetComponent<CityBuilding>().OpenBarrackInfoWin();
		else if(AutoID == (int)BuildingDefine.BARRACK_2)
			BarrackObj2.GetComponent<CityBuilding>().OpenBarrackInfoWin();
	}
	
	public void OpenUniversityWin()
	{
		UniversityObj.GetComponent<CityBuilding>().OpenUniversityWin();
	}

	/// <summary>
	/// DestroyerWin.OpenWindow must return an object, as the result is used without a null check.
	/// </summary>
	public void OpenDestroyerWin()
	{
		GameObject child = DestroyerWin.OpenWindow();
		DestroyerWin destroyer_win = child.GetComponent<DestroyerWin>();
		destroyer_win.InitialData();
	}

	public void OpenOceanTradeWin()
	{
		GameObject child = OceanTradeWin.OpenWindow ();
	}

	public void ShowDrawBtn(bool show)
	{
		if (show) {
			DrawBtn.SetActive (true);
		} else {
			DrawBtn.SetActive (false);
		}
	}
	
	public void ShowDrawAnim()
	{
		DrawBtn.GetComponent<TweenScale>().Play(true);
	}

	public void CloseDrawAnim()
	{
		DrawBtn.GetComponent<TweenScale>().enabled = false;
		DrawBtn.transform.localScale = new Vector3(38f, 38f, 0f);
	}

	/// <summary>
	/// Shows used over total queue slots, e.g. 2 running events out of 3 gives "2/3".
	/// </summary>
	public void ShowBuildingQueue()
	{
		BuildQueue_label.text = BuildingTeMap.Count.ToString() + "/" + CommonData.player_online_info.TotalBuildNum;
	}

	/// <summary>
	/// First gates by the VIP level at which the next slot is offered, showing tip 260 with that
	/// level. A price of 0 for the next slot shows tip 331 and stops. Otherwise the price goes into
	/// tip 262 and SureBuyBuildQueue is run on confirmation.
	/// </summary>
	public void BuyBuildQueue()
	{
		int next_vip_level = U3dCmn.GetNextVipAddBuildQueue((int)CommonData.player_online_info.AddBuildNum);
		if(next_vip_level > CommonData.player_online_info.Vip)
		{
			string warning = string.Format(U3dCmn.GetWarnErrTipFromMB(260), next_vip_level);
			U3dCmn.ShowLackVipWin(warning);
			return ;
		}
		uint cost = U3dCmn.GetBuildingQueuePrice(CommonData.player_online_info.AddBuildNum + 1);
		if(cost == 0)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(331));
			return ;
		}
		string message = string.Format(U3dCmn.GetWarnErrTipFromMB(262), cost);
		PopConfirmWin.instance.ShowPopWin(message, SureBuyBuildQueue);
	}
	
	public void SureBuyBuildQueue(GameObject obj)
	{
		CTS_GAMECMD_BUY_BUILD_QUEUE_T c2sdata;
		c2sdata.nCmd1 = (byte)ConstDefineGM2.CMD_PLAYER;
		c2sdata.nGameCmd2 = (uint)CTS_GAMECMD_GAMECMD.CTS_GAMECMD_BUY_BUILD_QUEUE;

		TcpMsger.SendLogicData<CTS_GAMECMD_BUY_BUILD_QUEUE_T>(c2sdata);

		LoadingManager.instance.AddLoadingCmd((uint)CTS_GAMECMD_GAMECMD.CTS_GAMECMD_BUY_BUILD_QUEUE);
	}

	/// <summary>
	/// On success the diamond cost is taken off and the new total is applied. AddBuildNum grows by
	/// the difference, so going from a total of 2 to 3 adds 1. The -11 and -10 branches prompt to
	/// recharge or to raise VIP, and the queue label is refreshed whatever the result.
	/// </summary>
	public void BuyBuildQueueRst(byte[] buff)
	{
		STC_GAMECMD_BUY_BUILD_QUEUE_T tdata = DataConvert.ByteToStruct<STC_GAMECMD_BUY_BUILD_QUEUE_T>(buff);
		if(tdata.nRst1 == 0)
		{
			PlayerInfoManager.instance.SubDiamonds(tdata.nDiamond3);
			// This has to run before TotalBuildNum is overwritten on the next line, because the
			// difference is taken against the old total.
			CommonData.player_online_info.AddBuildNum += tdata.nBuildQueue2 - CommonData.player_online_info.TotalBuildNum;
			CommonData.player_online_info.TotalBuildNum = tdata.nBuildQueue2;
			U3dCmn.ShowPromptWindow(false, string.Format(U3dCmn.GetWarnErrTipFromMB(261),tdata.nBuildQueue2));
		}
		else if(tdata.nRst1 == -11)
		{
			//代卷不足
			U3dCmn.ShowRechargePromptWindow();
		}
		else if(tdata.nRst1 == -10)
		{
			//VIP等级不足
			U3dCmn.ShowLackVipWin(string.Format(U3dCmn.GetWarnErrTipFromMB(260), U3dCmn.GetNextVipBuyBuildQueue((int)CommonData.player_online_info.Vip)));
		}
		ShowBuildingQueue();
	}

	/// <summary>
	/// Asks the server to switch the tile with this auto id to another resource table id;
	/// ChangeResBuildingTypeRst applies the result.
	/// </summary>
	public void ChangeResBuildingType(uint auto_id, uint to_res_type)
	{
		CTS_GAMECMD_TRANSFER_RESOURCE_BUILDING_T c2sdata;
		c2sdata.nCmd1 = (byte)ConstDefineGM2.CMD_PLAYER;
		c2sdata.nGameCmd2 = (uint)CTS_GAMECMD_GAMECMD.CTS_GAMECMD_TRANSFER_RESOURCE_BUILDING;
		c2sdata.nAutoID3 = auto_id;
		c2sdata.nDstExcelID4 = to_res_type;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_TRANSFER_RESOURCE_BUILDING_T>(c2sdata);

		LoadingManager.instance.AddLoadingCmd((uint)CTS_GAMECMD_GAMECMD.CTS_GAMECMD_TRANSFER_RESOURCE_BUILDING);
	}
	
	/// <summary>
	/// On success diamonds are taken off, the tile changes type, both related windows are closed
	/// and tip 399 is shown; -10 prompts to recharge, and other results do nothing.
	/// </summary>
	public void ChangeResBuildingTypeRst(byte[] buff)
	{
		STC_GAMECMD_TRANSFER_RESOURCE_BUILDING_T tdata = DataConvert.ByteToStruct<STC_GAMECMD_TRANSFER_RESOURCE_BUILDING_T>(buff);
		
		if(tdata.nRst1 == 0)
		{
			PlayerInfoManager.instance.SubDiamonds(tdata.nDiamond4);
			GameObject res_tile = (GameObject)Res_Map[(int)tdata.nAutoID2];
			if(res_tile != null)
			{
				res_tile.GetComponent<ResBuilding>().ChangeResType(tdata.nDstExcelID3);
			}
			U3dCmn.SendMessage("Building/ResBuildingInfoWin", "DismissPanel", null);
			U3dCmn.SendMessage("Building/ChangeResBuildingWin", "DismissPanel", null);
			U3dCmn.ShowPromptWindow(true,U3dCmn.GetWarnErrTipFromMB(399));
		}
		else if(tdata.nRst1 == -10)
		{
			U3dCmn.ShowRechargePromptWindow();
		}
	}

	/// <summary>
	/// The speed status counts as active when its event id is non-zero, and the half-time icon
	/// follows it.
	/// </summary>
	public void CheckHalfTime()
	{
		if (KingdomStatusManager.Instance.GetStatus((int)Player_Status_Define.STATUS_SPEED).nEventID1 != 0) {
			TimeHalfIcon.SetActive(true);
		} else {
			TimeHalfIcon.SetActive(false);
		}
	}
	
	/// <summary>
	/// Showing starts with the object hidden; the marquee makes it visible once it reaches a
	/// flagged item. Stopping by name works because the coroutine is started by name.
	/// </summary>
	public void CheckLimitShopAnim(bool visible)
	{
		if (visible) {
			//显示特卖商品图标
			LimitShopObj.SetActive(false);
			StopCoroutine("LimitShopMarquee");
			StartCoroutine ("LimitShopMarquee");
		} else {
			//取消显示
			StopCoroutine("LimitShopMarquee");
			LimitShopObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Goes through the shop list for ever, showing each item with Flag9 equal to 1 (item or
	/// equipment icon by nType1) and waiting time seconds on every entry. An empty list gets one
	/// wait before the next pass.
	/// </summary>
	IEnumerator LimitShopMarquee()
	{
		int time = U3dCmn.GetCmnDefNum ((uint)CommonCmnDef.SEND_CUTDOWN);
		while (true) {
			if (LimitShopManager.Instance.item_list.Count == 0) {
				yield return new WaitForSeconds(time);
			}
			for (int i = 0; i < LimitShopManager.Instance.item_list.Count; i ++) {
				GAMECMD.TimedStoreUnit shop_item = LimitShopManager.Instance.item_list [i];
				if (shop_item.Flag9 == 1) {
					if (shop_item.nType1 == (uint)CommonCmnDef.STORE_TYPE_ITEM) {
						LimitShopObj.SetActive(true);
						LimitItemIcon.spriteName = U3dCmn.GetItemInfo (shop_item.nExcelID2).IconName;
					} else if (shop_item.nType1 == (uint)CommonCmnDef.STORE_TYPE_EQUIP) {
						LimitShopObj.SetActive(true);
						LimitItemIcon.spriteName = U3dCmn.GetEquipDesc (shop_item.nExcelID2).IconName;
					}
					yield return new WaitForSeconds(time);
				} else {
					yield return new WaitForSeconds(time);
				}
				
			}
		}
	}

	public void ShowBoxAnim(bool show)
	{
		if (show) {
			StartCoroutine("BoxCutDown");
		} else {
			StopCoroutine("BoxCutDown");
		}
	}
	
	IEnumerator BoxCutDown()
	{
		do
		{
			yield return new WaitForSeconds(5);
		}while(true);
	}

	/// <summary>
	/// Sets the icon directly from a type and table id; a type that is neither item nor equipment
	/// shows the object with its current icon.
	/// </summary>
	public void ShowLimitShopChange(bool show, uint type, uint item_id)
	{
		if (show) {
			LimitShopObj.SetActive (true);
			if (type == (int)CommonCmnDef.STORE_TYPE_ITEM) {
				LimitItemIcon.spriteName = U3dCmn.GetItemInfo(item_id).IconName;
			}else if (type == (int)CommonCmnDef.STORE_TYPE_EQUIP) {
				LimitItemIcon.spriteName = U3dCmn.GetEquipDesc(item_id).IconName;
			}
		} else {
			LimitShopObj.SetActive (false);
		}
	}

	/// <summary>
	/// When the purchase table row for the player's total diamonds has TotalGems above 0, players
	/// who have bought before see TotalBuyWin and others see FirstBuyWin; otherwise the recharge
	/// window opens.
	/// </summary>
	void OpenRechargeEvent()
	{
		if (U3dCmn.GetTotalBuyInfo ((int)CommonData.player_online_info.TotalDiamond).TotalGems > 0) {
			if (CommonData.player_online_info.TotalDiamond > 0){
				TotalBuyWin.OpenWindow();
			}else{
				FirstBuyWin.OpenWindow();	
			}
		} else {
			OpenRechargeWin();
		}
	}

	void OpenTradeMarket()
	{
		MarketObj.GetComponent<CityBuilding>().OpenMarketWin();
	}

	public void RefreshMaxForce(uint max_force)
	{
		max_force_label.text = U3dCmn.GetNumStr (max_force);
	}

	public void ShowForceIntro()
	{
		RankWin.OpenWindow ();
	}

	/// <summary>
	/// Takes the digit after "Mint" in the clicked object's name as a zero-based slot, so Mint3
	/// means slot 4. When the castle's MintNum is below that, tip 481 names the castle level that
	/// unlocks it. Only single-digit names are read, and an open slot does nothing here.
	/// </summary>
	void OpenGoldMineWin(GameObject obj)
	{
		if(obj.name.Contains("Mint"))
		{
			string num = obj.name.Substring(4,1);
			uint level = uint.Parse(U3dCmn.CheckNullStr(num));
			level++;
			
			if(CommonMB.CastleInfo_Map.Contains(CastleLevel))
			{
				if(((CastleInfo)CommonMB.CastleInfo_Map[CastleLevel]).MintNum < (int)level)
				{
					uint castle_level = U3dCmn.GetCastleLevelForMint(level);
					U3dCmn.ShowWarnWindow(string.Format(U3dCmn.GetWarnErrTipFromMB(481), castle_level));
				}
			}
		}
	}
}
