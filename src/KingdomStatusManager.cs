/*
 * Keeps the client copy of kingdom statuses in KingdomStatusMap, keyed by event ID, and of system
 * events in EventStatusMap, keyed by table ID. The Req methods send request packets. The matching
 * reply handlers read a header struct followed by a packed array of units, then rebuild the whole
 * map. NewStatus adds or replaces entries and StatusFinish removes one. After each change they
 * call BuildingManager.CheckHalfTime. Remaining seconds are turned into absolute end seconds on
 * arrival, so the query methods subtract the current time to get time left. Lookups match on the
 * status type field and return a zeroed unit when nothing matches.
 */
using UnityEngine;
using System.Collections;

public class KingdomStatusManager : MonoBehaviour {

	private static KingdomStatusManager _instance;
	public Hashtable KingdomStatusMap = new Hashtable();
	public Hashtable EventStatusMap = new Hashtable();
	
	private KingdomStatusManager()
	{
	}
	
	static KingdomStatusManager ()
	{
		// The shared instance is made with new in the static constructor, so it is not attached to
		// any GameObject.
		_instance = new KingdomStatusManager();
	}
	
	public static KingdomStatusManager Instance {
		get	{ return _instance; }
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// 家园状态 请求和回应
	public void ReqStatusInfo () {
		GAMECMD.CTS_GAMECMD_GET_STATUS_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 15001u;
		
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_STATUS_T>(req);
	}
	
	// 家园状态回应
	public void ReqStatusInfoRst ( byte[] buff ) {
		GAMECMD.STC_GAMECMD_GET_STATUS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_STATUS_T> (buff);
		if ( rst.nRst1 == 0 ) {
			// The unit array starts right after the fixed header, so everything past the header
			// size is parsed as nNum2 StatusUnit entries.
			int head_length = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_STATUS_T>();
			int remain_length = buff.Length - head_length;
			byte[] remain_buff = new byte[remain_length];
			System.Array.Copy( buff, head_length, remain_buff, 0 ,remain_length);
			GAMECMD.StatusUnit[] status_array = DataConvert.ByteToStructArray<GAMECMD.StatusUnit> (remain_buff, rst.nNum2);
			KingdomStatusMap.Clear ();
			for ( int i = 0, imax = status_array.Length; i < imax; i++ ) {
				// Turns seconds left into an absolute end second, e.g. 300 left at a current time
				// of 1000 is stored as 1300.
				status_array[i].nLeftTime3 += (uint)DataConvert.DateTimeToInt(System.DateTime.Now);
				// Hashtable.Add throws on a key that is already present, so event IDs must be
				// unique within one reply.
				KingdomStatusMap.Add (status_array[i].nEventID1, status_array[i]);
				// 行军状态
				if ( status_array[i].nExcelID2 == 7 || status_array[i].nExcelID2 == 8 ) {
					// These messages are sent once for each matching entry, so several such
					// entries refresh the windows several times.
					U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData", null);
					U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData", null);
				}
			}
			BuildingManager.instance.CheckHalfTime();
		}
	}


	// 系统事件 请求和返回
	public void ReqEventStatus () {
		GAMECMD.CTS_GAMECMD_GET_SYSTEM_STATUS_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 15004u;
		
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_SYSTEM_STATUS_T>(req);
	}
	
	// 系统事件回应
	public void ReqEventStatusRst ( byte[] buff ) {
		GAMECMD.STC_GAMECMD_GET_SYSTEM_STATUS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_SYSTEM_STATUS_T> (buff);
		if ( rst.nRst1 == 0 ) {
			int head_length = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_SYSTEM_STATUS_T>();
			int remain_length = buff.Length - head_length;
			byte[] remain_buff = new byte[remain_length];
			System.Array.Copy( buff, head_length, remain_buff, 0 ,remain_length);
			GAMECMD.SystemStatus[] system_status_array = DataConvert.ByteToStructArray<GAMECMD.SystemStatus> (remain_buff, rst.nNum2);
			EventStatusMap.Clear ();
			for ( int i = 0, imax = system_status_array.Length; i < imax; i++ ) {
				// Same conversion as for kingdom statuses: seconds left plus the current time
				// gives an absolute end time.
				system_status_array[i].nLeftTime2 += DataConvert.DateTimeToInt(System.DateTime.Now);
				EventStatusMap.Add (system_status_array[i].nExcelID1, system_status_array[i]);
			}
		}
	}

	/// ///////////////////////////////////////////////////////

	// 新增状态
	public void NewStatus ( byte[] buff ) {
		GAMECMD.STC_GAMECMD_NEW_STATUS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_NEW_STATUS_T> (buff);
		{
			int head_length = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_NEW_STATUS_T>();
			int remain_length = buff.Length - head_length;
			byte[] remain_buff = new byte[remain_length];
			System.Array.Copy( buff, head_length, remain_buff, 0 ,remain_length);
			GAMECMD.StatusUnit[] status_array = DataConvert.ByteToStructArray<GAMECMD.StatusUnit> (remain_buff, (int)(rst.nNum1));
			for ( int i = 0, imax = status_array.Length; i < imax; i++ ) {
				status_array[i].nLeftTime3 += (uint)DataConvert.DateTimeToInt(System.DateTime.Now);
				// Adds the entry or replaces it, so a status the server sends again keeps a single
				// entry.
				if ( KingdomStatusMap.Contains( status_array[i].nEventID1 ) ) {
					KingdomStatusMap[status_array[i].nEventID1] = status_array[i];
				} else {
					KingdomStatusMap.Add(status_array[i].nEventID1, status_array[i]);
				}
			}
			BuildingManager.instance.CheckHalfTime();
		}
	}

	// 移除状态
	public void StatusFinish ( byte[] buff ) {
		GAMECMD.STC_GAMECMD_STATUS_TE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_STATUS_TE_T> (buff);
		// Hashtable.Remove does nothing when the key is absent, so a finish for an unknown event
		// is harmless.
		KingdomStatusMap.Remove(rst.nEventID1);

		if ( rst.nExcelID2 == 5 ) {
			TiledStorgeCacheData.instance.GPSRefreshAllUnit();
		}

		BuildingManager.instance.CheckHalfTime();
	}


	/// ///////////////////////////////////////////////////////

	// 获取某状态，ID=0表示不存在
	public GAMECMD.StatusUnit GetStatus ( uint status_id ) {
		// A zeroed unit is returned when nothing matches, and callers test nEventID1 != 0 to see
		// whether a status exists. The search matches on the type field nExcelID2, not on the map
		// key, and returns the first match in hashtable order.
		GAMECMD.StatusUnit return_status = new GAMECMD.StatusUnit();
		
		foreach (DictionaryEntry aEntry in KingdomStatusMap) {
			GAMECMD.StatusUnit one_status = (GAMECMD.StatusUnit)(aEntry.Value);
			if ( one_status.nExcelID2 == status_id ) {
				return_status = one_status;
				break;
			}
		}

		return return_status;
	}

	// 该资源的状态生产加成
	public float GetStatusAddRate ( uint res_type ) {
		float add_rate = 0;
		// Each resource type maps to one status type. Types not listed here get a rate of 0.
		if ( res_type == 100u ) {
			GAMECMD.StatusUnit status = GetStatus( 1u );
			if ( status.nEventID1 != 0 ) add_rate = U3dCmn.GetStatusInfo( status.nExcelID2 ).Effect;
		} else if ( res_type == 101u ) {
			GAMECMD.StatusUnit status = GetStatus( 2u );
			if ( status.nEventID1 != 0 ) add_rate = U3dCmn.GetStatusInfo( status.nExcelID2 ).Effect;
		} else if ( res_type == 102u ) {
			GAMECMD.StatusUnit status = GetStatus( 3u );
			if ( status.nEventID1 != 0 ) add_rate = U3dCmn.GetStatusInfo( status.nExcelID2 ).Effect;
		} else if ( res_type == 200u ) {	// 独立计算
			GAMECMD.StatusUnit status = GetStatus( 4u );
			if ( status.nEventID1 != 0 ) add_rate = U3dCmn.GetStatusInfo( status.nExcelID2 ).Effect;
		} else if ( res_type == 9u ) {
			GAMECMD.StatusUnit status = GetStatus( 9u );
			if ( status.nEventID1 != 0 ) add_rate = U3dCmn.GetStatusInfo( status.nExcelID2 ).Effect;
		}
		return add_rate;
	}

	// 资源采集加速
	public float GetCollectAccRate () {
		float add_rate = 0;
		GAMECMD.StatusUnit status = GetStatus( 10u );
		if ( status.nEventID1 != 0 ) add_rate = U3dCmn.GetStatusInfo( status.nExcelID2 ).Effect;
		return add_rate;
	}

	// 获取保护状态时间
	public int GetProtectStatus () {
		GAMECMD.StatusUnit protect_status = GetStatus( 5u );
		// With no protection status, nLeftTime3 is 0, so the result is minus the current time and
		// therefore negative.
		int protect_time = (int)protect_status.nLeftTime3 - DataConvert.DateTimeToInt(System.DateTime.Now);
		return protect_time;
	}

	/// ///////////////////////////////////////////////////////
	
	public void RemoveProtectStatus () {
		foreach (DictionaryEntry aEntry in KingdomStatusMap) {
			GAMECMD.StatusUnit one_status = (GAMECMD.StatusUnit)(aEntry.Value);
			if ( one_status.nExcelID2 == 5u ) {
				KingdomStatusMap.Remove(one_status.nEventID1);
				// The loop must stop right after Remove, because changing the Hashtable makes its
				// enumerator unusable.
				break;
			}
		}
	}

	/// ///////////////////////////////////////////////////////

}
