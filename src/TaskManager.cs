/*
 * Drives the newbie guide and newbie quest flow. CheckNewbie decides whether to start the guide
 * window, hide the quest icon for good, or show it. Completion is judged per account from a
 * PlayerPrefs flag or the server-reported NewbieGuideStep. FinishNewbieGuide and FinishNewbieQuest
 * set those flags. Opening the quest window from the icon waits, polling every half second, until
 * nothing else covers the icon on screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TaskManager : MonoBehaviour 
{
	private static TaskManager mInst;
	public GameObject newbie_icon;
	public GameObject prompt_arrow;
	public Camera uicamera;
	
	/// <summary>
	/// Format strings for per-account PlayerPrefs keys; account "abc" gives "abc:NEWBIEGUIDE" and
	/// "abc:NEWBIEQUEST".
	/// </summary>
	public static string NEWBIE_GUIDE = "{0}:NEWBIEGUIDE";
	public static string NEWBIE_QUEST = "{0}:NEWBIEQUEST";
	public static int growFee_unread_num = 0;
	public static int dayFee_unread_num = 0;
	public static int vipFee_unread_num = 0;
	
	public static TaskManager instance
	{
		get
		{
			if(mInst==null)
			{
				mInst = FindObjectOfType(typeof(TaskManager)) as TaskManager;
				if(mInst==null)
				{
					GameObject go = new GameObject("TaskManager");
					DontDestroyOnLoad(go);
					mInst = go.AddComponent<TaskManager>();
				}
			}
			return mInst;
		}
	}
	void Awake()
	{
		
	}
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	public void CheckNewbie()
	{
		if(!WhetherFinishNewbieGuide())
		{
			GameObject go = U3dCmn.GetObjFromPrefab("NewbieGuideWin");
			NewbieGuideWin windows = go.GetComponent<NewbieGuideWin>();
			if( windows != null)
			{
				windows.NextStep1(null);
			}
			newbie_icon.SetActive(false);
		}
		else if(WhetherFinishNewbieQuest())
		{
			NewbieQuestManager.finish_newbie = true;
			newbie_icon.SetActive(false);
			newbie_icon.transform.localPosition = new Vector3(-1000,10,0);
		}
		else
		{
			newbie_icon.SetActive(true);
		}
		NewbieQuestManager.Instance.WhetherCompleteNowQuest();
	}
	
	public bool WhetherFinishNewbieGuide()
	{
		bool back = false;
		string key = string.Format(NEWBIE_GUIDE, CommonData.player_online_info.AccountName);
		if(PlayerPrefs.GetInt (key, 0) == 1)
		{
			back = true;
		}
		// A positive server-side step also counts as finished, even without the local flag.
		if(CommonData.player_online_info.NewbieGuideStep > 0)
		{
			back = true;
		}
		return back;
	}
	
	public bool WhetherFinishNewbieQuest()
	{
		bool back = false;
		string key = string.Format(NEWBIE_QUEST, CommonData.player_online_info.AccountName);
		if(PlayerPrefs.GetInt (key, 0) == 1)
		{
			back = true;
		}
		// For example, with 5 entries in NewBieQuestInfo_Map, a step of 5 or more counts as
		// finished, while step 4 does not unless the flag is set.
		if(CommonData.player_online_info.NewbieGuideStep >= CommonMB.NewBieQuestInfo_Map.Count)
		{
			back = true;
		}
		return back;
	}
	
	public void FinishNewbieGuide()
	{
		string key = string.Format(NEWBIE_GUIDE, CommonData.player_online_info.AccountName);
		PlayerPrefs.SetInt (key, 1);
	}
	
	public void FinishNewbieQuest()
	{
		string key = string.Format(NEWBIE_QUEST, CommonData.player_online_info.AccountName);
		PlayerPrefs.SetInt (key, 1);
		newbie_icon.transform.localPosition = new Vector3(-1000,10,0);
		// DelayCheck is started by name, so it has to be stopped by name; this ends any pending
		// cover retry.
		StopCoroutine("DelayCheck");
		QuestManager.Instance.GetGuideQuest();
	}
	
	public void OpenNewbieQuestWin()
	{
		StopCoroutine("DelayCheck");
		GameObject go = U3dCmn.GetObjFromPrefab("NewbieQuestWin");
	}
	
	
	public void OpenNewbieQuestWinIfNoCover()
	{
		// The icon's world position is projected to the screen and cast back as a ray to find the
		// nearest collider under the icon. No hit at all does nothing and schedules no retry.
		Ray ray = uicamera.ScreenPointToRay(uicamera.WorldToScreenPoint(newbie_icon.gameObject.transform.position));

		RaycastHit hit;
			
		if (Physics.Raycast(ray, out hit))
		{
			GameObject obj = hit.collider.gameObject;
			if(obj.name == "NiebieQuest")
			{
				//遮盖处非遮罩 正常操作
				OpenNewbieQuestWin();
			}
			else
			{
				StartCoroutine("DelayCheck");
			}
		}
	}
		
	/// <summary>
	/// Re-runs the cover check after 0.5 s. Together with OpenNewbieQuestWinIfNoCover this loops
	/// until the icon is uncovered or StopCoroutine ends it.
	/// </summary>
	IEnumerator DelayCheck() 
	{
		yield return new WaitForSeconds(0.5f);
		OpenNewbieQuestWinIfNoCover();
  	}
	
	public void OpenQuestWin()
	{
		U3dCmn.SendMessage("CityMap","HideUIArrow",null);
		QuestWin.OpenWindow();
	}
	
	public void ShowNewBieIcon(bool show)
	{
		newbie_icon.SetActive(show);
	}
	
	void OnProcessGetFeeQuestDelegate()
	{
		LoadingManager.instance.HideLoading();
	}
}
