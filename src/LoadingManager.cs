using System.Collections.Generic;
using CMNCMD;
using GAMECMD;
using UnityEngine;

/// <summary>
/// The loading mark and the list of commands whose replies are awaited. A request adds its code; the
/// reply with the same code removes it; the mark hides when nothing is awaited any more. A reply that
/// does not come in time clears the list and warns.
/// </summary>
public class LoadingManager : MonoBehaviour
{
	public static WarnErrType err;
	// The main scene's first replies, awaited once the login has succeeded.
	static readonly int[] initial_data = {
		(int)GAME_MSG.GAMECMD_GET_CHAR_ATB, (int)GAME_MSG.GAMECMD_GET_BUILDING_LIST, (int)GAME_MSG.GAMECMD_GET_BUILDING_TE_LIST,
		(int)GAME_MSG.GAMECMD_GET_SERVER_TIME, (int)GAME_MSG.GAMECMD_GET_ARMY,
	};
	public const float TimeOut = 30f;

	public GameObject loading_obj;
	List<int> cmd_list = new List<int>();
	List<int> initial_list = new List<int>();
	float hide_time;
	bool warn_on_timeout;

	private static LoadingManager mInst = null;
	public static LoadingManager instance
	{
		get {
			if (mInst == null) {
				mInst = FindObjectOfType(typeof(LoadingManager)) as LoadingManager;
				if (mInst == null) {
					GameObject go = new GameObject("LoadingManager");
					DontDestroyOnLoad(go);
					mInst = go.AddComponent<LoadingManager>();
				}
			}
			return mInst;
		}
	}

	void Awake()
	{
		if (loading_obj == null) {
			loading_obj = new GameObject("LoadingMark");
			loading_obj.transform.parent = transform;
		}
		loading_obj.SetActive(false);
	}

	void Update()
	{
		if (loading_obj.activeSelf && Time.time > hide_time) {
			bool warn = warn_on_timeout;
			cmd_list.Clear();
			initial_list.Clear();
			HideLoading();
			if (warn)
				U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB((int)(err == WarnErrType.NET_Send ? MB_TEXT.NET_ERR : MB_TEXT.NET_REQ_TIMEOUT)));
		}
	}

	public bool IsLoading { get { return loading_obj != null && loading_obj.activeSelf; } }

	public void ShowLoading()
	{
		_ShowLoading((int)TimeOut, true);
	}

	/// <summary>
	/// Shows the mark for at most time_out seconds; warn says whether running out of time warns.
	/// </summary>
	public void _ShowLoading(int time_out, bool warn)
	{
		hide_time = Time.time + time_out;
		warn_on_timeout = warn;
		loading_obj.SetActive(true);
	}

	public void HideLoading()
	{
		loading_obj.SetActive(false);
		err = default(WarnErrType);
	}

	public void AddLoadingCmd(long cmd)
	{
		cmd_list.Add((int)cmd);
		ShowLoading();
	}

	public void AddLoadingCmd(ulong cmd)
	{
		AddLoadingCmd((long)cmd);
	}

	public void AddLoadingCmdNoAnim(int cmd)
	{
		cmd_list.Add(cmd);
	}

	public void CheckCmdReturn(int cmd)
	{
		if (cmd_list.Remove(cmd) && cmd_list.Count == 0 && initial_list.Count == 0)
			HideLoading();
	}

	/// <summary>
	/// After the login the mark stays until the main scene's first replies are in.
	/// </summary>
	public void LoginAwaitInitialData()
	{
		initial_list = new List<int>(initial_data);
		ShowLoading();
	}

	public void LoginRemoveInitialData(int cmd)
	{
		if (initial_list.Remove(cmd) && initial_list.Count == 0 && cmd_list.Count == 0)
			HideLoading();
	}
}
