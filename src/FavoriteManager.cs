/*
 * Keeps the player's bookmarks in mark_list and changes it only on successful server replies.
 * Start fetches the whole list when the singleton first comes to life. Add and delete store the
 * mark in send_mark, send the request and register its code with LoadingManager. Their replies
 * then apply that mark to the list and tell "Favorite/FavoriteWin" to redraw. send_mark holds one
 * mark only, so each reply is applied to the mark sent most recently.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 收藏坐标: the player's map bookmarks, at most one per coordinate. "Favorite/FavoriteWin" lists
/// them.
/// </summary>
public class FavoriteManager : MonoBehaviour
{
	/// <summary>
	/// Replaced whole by the fetch reply and changed by one entry per add or delete reply.
	/// FavoriteWin reads it directly.
	/// </summary>
	public List<GAMECMD.PositionMark> mark_list = new List<GAMECMD.PositionMark>();

	/// <summary>
	/// The add and delete replies carry only a result, so the mark sent is kept until its reply.
	/// </summary>
	GAMECMD.PositionMark send_mark;

	private static FavoriteManager mInst = null;
	/// <summary>
	/// Finds an existing component or creates a GameObject that DontDestroyOnLoad keeps across
	/// scenes. A newly created one then runs Start and fetches the list.
	/// </summary>
	public static FavoriteManager instance
	{
		get {
			if (mInst == null) {
				mInst = FindObjectOfType(typeof(FavoriteManager)) as FavoriteManager;
				if (mInst == null) {
					GameObject go = new GameObject ("FavoriteManager");
					DontDestroyOnLoad (go);
					mInst = go.AddComponent<FavoriteManager> ();
				}
			}
			return mInst;
		}
	}

	void Start()
	{
		GetFavoriteData();
	}

	public void OpenFavoriteWin()
	{
		FavoriteWin.OpenWindow();
	}

	public void GetFavoriteData()
	{
		GAMECMD.CTS_GAMECMD_POSITION_MARK_GET_RECORD_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 8003;
		// Unlike add and delete, this request adds no loading code, so no loading mark waits for
		// its reply.
		TcpMsger.SendLogicData(req);
	}

	public void GetFavoriteDataRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_POSITION_MARK_GET_RECORD_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_POSITION_MARK_GET_RECORD_T>(buff);
		if (rst.nRst1 == 0)
		{
			// The records follow the fixed reply header, so they are read from head_size onward,
			// nNum2 of them.
			int head_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_POSITION_MARK_GET_RECORD_T>();
			// The list is cleared only on success; a failed reply keeps the old list.
			mark_list.Clear();
			mark_list.AddRange(DataConvert.ByteToStructArrayByOffset<GAMECMD.PositionMark>(buff, rst.nNum2, head_size));
			U3dCmn.SendMessage("Favorite/FavoriteWin", "InitialData", null);
		}
	}

	/// <summary>
	/// Saves a new mark, or replaces the mark at the same coordinate.
	/// </summary>
	public void CollectPos(GAMECMD.PositionMark mark)
	{
		// Stored before sending, because the reply carries no mark to apply.
		send_mark = mark;
		GAMECMD.CTS_GAMECMD_POSITION_MARK_ADD_RECORD_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 8001;
		req.nPosX3 = mark.nPosX1;
		req.nPosY4 = mark.nPosY2;
		req.nType5 = mark.nType3;
		req.nLength6 = mark.nLength4;
		req.szName7 = mark.szName5;
		TcpMsger.SendLogicData(req);
		// The same code as nGameCmd2, so LoadingManager keeps the loading mark up until
		// CheckCmdReturn receives that code, or until the timeout.
		LoadingManager.instance.AddLoadingCmd(8001);
	}

	public void CollectPosRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_POSITION_MARK_ADD_RECORD_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_POSITION_MARK_ADD_RECORD_T>(buff);
		if (rst.nRst1 == 0)
		{
			// Removing any mark at that coordinate before appending keeps one mark per coordinate;
			// a replaced mark moves to the end of the list.
			RemoveMark(send_mark.nPosX1, send_mark.nPosY2);
			mark_list.Add(send_mark);
			U3dCmn.SendMessage("Favorite/CollectPosWin", "DismissPanel", null);
			U3dCmn.SendMessage("Favorite/FavoriteWin", "InitialData", null);
			U3dCmn.ShowPromptWindow(true, U3dCmn.GetWarnErrTipFromMB(95));
		}
		else if (rst.nRst1 == -1)
		{
			// Only result -1 shows a warning; any other non-zero result changes nothing and shows
			// nothing.
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(96));
		}
	}

	public void DeletePosData(GAMECMD.PositionMark mark)
	{
		send_mark = mark;
		GAMECMD.CTS_GAMECMD_POSITION_MARK_DEL_RECORD_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 8002;
		req.nPosX3 = mark.nPosX1;
		req.nPosY4 = mark.nPosY2;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(8002);
	}

	public void DeletePosDataRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_POSITION_MARK_DEL_RECORD_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_POSITION_MARK_DEL_RECORD_T>(buff);
		if (rst.nRst1 == 0)
		{
			// The mark is removed by coordinate, so any entry at that spot goes, whatever its name
			// or type.
			RemoveMark(send_mark.nPosX1, send_mark.nPosY2);
			U3dCmn.SendMessage("Favorite/FavoriteWin", "InitialData", null);
		}
	}

	/// <summary>
	/// Whether a coordinate is already bookmarked.
	/// </summary>
	public bool CheckCollectPos(uint pos_x, uint pos_y)
	{
		// Matches by coordinates only; name and type are ignored.
		return mark_list.Exists(m => m.nPosX1 == pos_x && m.nPosY2 == pos_y);
	}

	void RemoveMark(uint pos_x, uint pos_y)
	{
		mark_list.RemoveAll(m => m.nPosX1 == pos_x && m.nPosY2 == pos_y);
	}
}
