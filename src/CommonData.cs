using System.Collections.Generic;
using CMNCMD;
using UnityEngine;

/// <summary>
/// The player's state. PlayerInfoManager fills it from the character replies (GET_CHAR_ATB, its
/// simple form); the managers keep it up to date as their replies spend and gain. AccountName and
/// AccountPass are what the login sends; the password is kept as its MD5 hex text.
/// </summary>
public class PlayerOnlineInfo
{
	public string AccountName = string.Empty;
	public string AccountPass = string.Empty;
	public ulong AccountID;
	public string CharName = string.Empty;
	public uint nHeadID;
	public uint Level;
	public uint Exp;
	public uint Vip;
	public uint VipPoint;
	public byte ShowVip;
	public uint Diamond;
	public uint TotalDiamond;
	public uint Iron;
	public uint Oil;
	public uint Silicon;
	public uint Gold;
	public uint Energy;
	public int EnergyEndTime;
	public uint PosX;
	public uint PosY;
	public ulong AllianceID;
	public string AllianceName = string.Empty;
	public string Signature = string.Empty;
	public byte BindMail;
	public int NewbieGuideStep;
	public byte UIGuideID;
	public uint AddBuildNum;
	public uint TotalBuildNum;
	public uint FriendBuyTimes;
	public uint ContinuesLoginDay;
}

/// <summary>
/// The game server the player logs in to; the host fills it from its settings.
/// </summary>
public class ServerInfo
{
	public int ServerID;
	public string ServerIP = "127.0.0.1";
	public int ServerPort;
	public string ClientVersion = string.Empty;
}

/// <summary>
/// State shared by the whole client, and the depth bookkeeping of the windows.
/// </summary>
public static class CommonData
{
	public static PlayerOnlineInfo player_online_info = new PlayerOnlineInfo();
	public static ServerInfo select_server = new ServerInfo();

	/// <summary>
	/// A window has no parent and carries the UI root's scale itself: 2 / the root's height in pixels
	/// (320 on a phone, 360 on an iPad, as TiledMapInIPad sets the root).
	/// </summary>
	public static Vector3 iphonescale = new Vector3(2f / 320f, 2f / 320f, 2f / 320f);
	public static Vector3 ipadscale = new Vector3(2f / 360f, 2f / 360f, 2f / 360f);

	/// <summary>
	/// The first byte of a game request.
	/// </summary>
	public const int MODULEID = (int)CTSCMD.CTS_MSG.TTY_CLIENT_LPGAMEPLAY_GAME_CMD;

	/// <summary>
	/// The store this build is for (UNITY_ANDROID: Google Play).
	/// </summary>
	public static VERSION_TYPE VERSION = VERSION_TYPE.GOOGLE_PLAY;

	/// <summary>
	/// The device id the login sends.
	/// </summary>
	public static string NowOpenUDID = string.Empty;

	/// <summary>
	/// A window's depth is its z: each opened window takes one step in front of the frontmost open
	/// one, and hands its depth back through SubDepth when it is dismissed.
	/// </summary>
	const float DepthStep = 1f;
	static readonly List<float> depths = new List<float>();

	public static float GetDepth()
	{
		float depth = GetMaxDepth() - DepthStep;
		depths.Add(depth);
		return depth;
	}

	public static void SubDepth(float depth)
	{
		depths.Remove(depth);
	}

	/// <summary>
	/// The depth of the frontmost open window; 0 (the scene's own) when none is open.
	/// </summary>
	public static float GetMaxDepth()
	{
		float max = 0f;
		foreach (float depth in depths)
		{
			if (depth < max)
			{
				max = depth;
			}
		}
		return max;
	}
}
