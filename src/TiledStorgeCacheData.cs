using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A player's city on the world map (from SimpleCityCard).
/// </summary>
public class TiledCityEntry
{
	public uint nPosX;
	public uint nPosY;
	public ulong nAccountID;
	public string CharName;
	public string GuildName;
	public uint level;
	public uint TotalForce;
	/// <summary>
	/// 1 when the owner is a friend of the player.
	/// </summary>
	public int Friend;
	/// <summary>
	/// 1 while the city is besieged.
	/// </summary>
	public int Siege;
}

/// <summary>
/// A resource tile (from WorldResSimpleInfo).
/// </summary>
public class TiledResEntry
{
	public uint nPosX;
	public uint nPosY;
	public uint nType;
	public uint nLevel;
	/// <summary>
	/// WorldResSimpleInfo.state_type: 0 free, 1 held by the player, 2 held by another.
	/// </summary>
	public int Occupy;
}

/// <summary>
/// Any other tile (from ExtTileUnit): nType is its city_type, e.g. 4 a crystal mine with its
/// level in nExtData1 and 1 in nExtData2 while it is held.
/// </summary>
public class TiledOtherEntry
{
	public uint nPosX;
	public uint nPosY;
	public uint nType;
	public uint nExtData1;
	public uint nExtData2;
}

/// <summary>
/// 世界地图缓存: the tiles around the point the map looks at, as the last BROWSE_WORLD replies
/// gave them, keyed by coordinate. Managers patch single tiles when a march changes them.
/// </summary>
public class TiledStorgeCacheData : MonoBehaviour
{
	/// <summary>
	/// Tiles asked for on each side of the point looked at.
	/// </summary>
	public static int view_range = 8;

	public Dictionary<ulong, TiledCityEntry> city_map = new Dictionary<ulong, TiledCityEntry>();
	public Dictionary<ulong, TiledResEntry> res_map = new Dictionary<ulong, TiledResEntry>();
	public Dictionary<ulong, TiledOtherEntry> other_map = new Dictionary<ulong, TiledOtherEntry>();

	public int now_pos_x = 0;
	public int now_pos_y = 0;

	private static TiledStorgeCacheData mInst = null;
	public static TiledStorgeCacheData instance
	{
		get {
			if (mInst == null) {
				mInst = FindObjectOfType(typeof(TiledStorgeCacheData)) as TiledStorgeCacheData;
				if (mInst == null) {
					GameObject go = new GameObject ("TiledStorgeCacheData");
					DontDestroyOnLoad (go);
					mInst = go.AddComponent<TiledStorgeCacheData> ();
				}
			}
			return mInst;
		}
	}

	static ulong Key(uint x, uint y)
	{
		return ((ulong)x << 32) | y;
	}

	/// <summary>
	/// A tap on the map's tile at "x*y": opens the window of the city, the resource field or the
	/// crystal mine that stands there; a holy city or a dragon is first asked for its details.
	/// </summary>
	public void OpenTileWin(string pos)
	{
		string[] xy = pos.Split('*');
		ulong key = Key(uint.Parse(xy[0]), uint.Parse(xy[1]));
		if (city_map.ContainsKey(key))
		{
			WorldPlayerInfoWin.OpenWindow().GetComponent<WorldPlayerInfoWin>().InitialData(city_map[key]);
		}
		else if (res_map.ContainsKey(key))
		{
			WorldResInfoWin.OpenWindow().GetComponent<WorldResInfoWin>().InitialData(res_map[key]);
		}
		else if (other_map.ContainsKey(key))
		{
			TiledOtherEntry tile = other_map[key];
			switch ((GAMECMD.ExtTileUnit.city_type)tile.nType)
			{
			case GAMECMD.ExtTileUnit.city_type.type_diamond_ore:
				WorldCrystalMineInfoWin.OpenWindow().GetComponent<WorldCrystalMineInfoWin>().InitialData(tile);
				break;
			case GAMECMD.ExtTileUnit.city_type.type_cup_war_city:
				HolyGrailWarManager.Instance.GetHolyCityDetailInfo(tile.nPosX, tile.nPosY);
				break;
			case GAMECMD.ExtTileUnit.city_type.type_world_boss:
				DragonTamerManager.Instance.GetDragonInfo(tile.nPosX, tile.nPosY);
				break;
			case GAMECMD.ExtTileUnit.city_type.type_world_summon_dragon:
				DragonSummonManager.Instance.GetDragonInfo(tile.nPosX, tile.nPosY);
				break;
			}
		}
	}

	/// <summary>
	/// Looks at (x, y) and asks for the tiles around it.
	/// </summary>
	public void GPSSetLocation(int x, int y)
	{
		now_pos_x = x;
		now_pos_y = y;
		CTSCMD.CTS_GAMECMD_GET_WORLD_AREA_INFO_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 1008;
		req.nPosX3 = (uint)Mathf.Max(0, x - view_range);
		req.nPosY4 = (uint)Mathf.Max(0, y - view_range);
		req.nToPosX5 = (uint)(x + view_range);
		req.nToPosY6 = (uint)(y + view_range);
		TcpMsger.SendLogicData(req);
	}

	/// <summary>
	/// Asks again for the tiles around the point looked at, while the map is shown.
	/// </summary>
	public void GPSRefreshAllUnit()
	{
		if (SceneManager.world_map_obj != null && SceneManager.world_map_obj.activeSelf)
		{
			GPSSetLocation(now_pos_x, now_pos_y);
		}
	}

	/// <summary>
	/// The reply replaces every tile of the area it covers: cities, resource tiles, then other
	/// tiles follow the header.
	/// </summary>
	public void ProcessMapCacheCity(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_BROWSE_WORLD_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_BROWSE_WORLD_T>(buff);
		if (rst.nRst1 != 0)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(269));
			return;
		}
		ClearArea(city_map, rst);
		ClearArea(res_map, rst);
		ClearArea(other_map, rst);

		int off = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_BROWSE_WORLD_T>();
		GAMECMD.SimpleCityCard[] cities = DataConvert.ByteToStructArrayByOffset<GAMECMD.SimpleCityCard>(buff, (int)rst.nCityNum6, off);
		off += cities.Length * U3dCmn.GetSizeofSimpleStructure<GAMECMD.SimpleCityCard>();
		GAMECMD.WorldResSimpleInfo[] reses = DataConvert.ByteToStructArrayByOffset<GAMECMD.WorldResSimpleInfo>(buff, (int)rst.nResNum7, off);
		off += reses.Length * U3dCmn.GetSizeofSimpleStructure<GAMECMD.WorldResSimpleInfo>();
		GAMECMD.ExtTileUnit[] others = DataConvert.ByteToStructArrayByOffset<GAMECMD.ExtTileUnit>(buff, (int)rst.nExtTileUnitNum8, off);

		foreach (GAMECMD.SimpleCityCard card in cities)
		{
			TiledCityEntry entry = new TiledCityEntry();
			entry.nPosX = card.nPosX6;
			entry.nPosY = card.nPosY7;
			entry.nAccountID = card.nAccountID1;
			entry.CharName = DataConvert.BytesToStr(card.szName3);
			entry.GuildName = DataConvert.BytesToStr(card.szGuildName5);
			entry.level = card.CharLevel9;
			entry.TotalForce = card.nTotalArmyForce10;
			entry.Friend = card.Friend12;
			entry.Siege = card.bOccupied11;
			city_map[Key(entry.nPosX, entry.nPosY)] = entry;
		}
		foreach (GAMECMD.WorldResSimpleInfo res in reses)
		{
			TiledResEntry entry = new TiledResEntry();
			entry.nPosX = res.nPosX1;
			entry.nPosY = res.nPosY2;
			entry.nType = res.nType3;
			entry.nLevel = res.nLevel4;
			entry.Occupy = res.State5;
			res_map[Key(entry.nPosX, entry.nPosY)] = entry;
		}
		foreach (GAMECMD.ExtTileUnit unit in others)
		{
			TiledOtherEntry entry = new TiledOtherEntry();
			entry.nPosX = unit.nPosX1;
			entry.nPosY = unit.nPosY2;
			entry.nType = unit.nType3;
			entry.nExtData1 = (uint)unit.nExtData4;
			entry.nExtData2 = (uint)unit.nExtData5;
			other_map[Key(entry.nPosX, entry.nPosY)] = entry;
		}
	}

	void ClearArea<T>(Dictionary<ulong, T> map, GAMECMD.STC_GAMECMD_BROWSE_WORLD_T area)
	{
		List<ulong> keys = new List<ulong>(map.Keys);
		foreach (ulong key in keys)
		{
			uint x = (uint)(key >> 32);
			uint y = (uint)key;
			if (x >= area.nPosXBegin2 && x <= area.nPosXEnd4 && y >= area.nPosYBegin3 && y <= area.nPosYEnd5)
			{
				map.Remove(key);
			}
		}
	}

	/// <summary>
	/// Marks the city at (x, y) besieged (1) or free (0).
	/// </summary>
	public void RefreshSiegeCity(int x, int y, int siege)
	{
		TiledCityEntry entry;
		if (city_map.TryGetValue(Key((uint)x, (uint)y), out entry))
		{
			entry.Siege = siege;
		}
	}

	/// <summary>
	/// Marks the resource tile at (x, y) held by the player (1) or free (0).
	/// </summary>
	public void RefreshWorldRes(int x, int y, int occupy)
	{
		TiledResEntry entry;
		if (res_map.TryGetValue(Key((uint)x, (uint)y), out entry))
		{
			entry.Occupy = occupy;
		}
	}

	/// <summary>
	/// Marks another tile (a crystal mine) at (x, y) held (1) or free (0).
	/// </summary>
	public void RefreshOtherTileOccupy(int x, int y, int occupy)
	{
		TiledOtherEntry entry;
		if (other_map.TryGetValue(Key((uint)x, (uint)y), out entry))
		{
			entry.nExtData2 = (uint)occupy;
		}
	}
}
