/*
 * Steps one window through a fixed run of guide texts by giving its single button a new onClick
 * handler at each step. Texts 1 and 2 lead to a newbie battle, OnBattleEnd resumes with texts 3
 * and 4, and step 5 closes the window, opens the quest window and reports the guide as finished.
 * LastStep shows text 5, and its click ends the whole newbie flow. The newbie icon stays hidden
 * while the window is open, and DismissPanel shows it again.
 */
using System;
using UnityEngine;

public class NewbieGuideWin : MonoBehaviour
{
	public UILabel guide_content;
	public UIImageButton operate_btn;

	//# OBJECT METHODS #########################################################

	// 유니티 이벤트
	void Awake()
	{
		U3dCmn.ScaleScreen(this.transform);
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD) {
			// After the screen scaling, iPad layouts are shifted down by 0.08.
			transform.localPosition += new Vector3(0, -0.08f, 0f);
		}
	}
	void Start()
	{
		TaskManager.instance.ShowNewBieIcon(false);
	}
	void Update()
	{
	}

	void DismissPanel()
	{
		// Unity defers Destroy to the end of the frame, so the icon call below still runs.
		Destroy(this.gameObject);
		TaskManager.instance.ShowNewBieIcon(true);
	}

	//# CUSTOM METHODS #########################################################

	public void NextStep1(GameObject obj)
	{
		NewbieGuideMBInfo guide_info = GetGuideInfoByID(1);
		guide_content.text = guide_info.Content;
		// Assigning rather than adding replaces the previous handler, so each click advances
		// exactly one step.
		UIEventListener.Get(operate_btn.gameObject).onClick = NextStep2;
	}

	public void NextStep2(GameObject obj)
	{
		NewbieGuideMBInfo guide_info = GetGuideInfoByID(2);
		guide_content.text = guide_info.Content;
		UIEventListener.Get(operate_btn.gameObject).onClick = NextStep3;
	}

	public void NextStep3(GameObject obj)
	{
		// From here the window moves on only when OnBattleEnd is called.
		BattleManager.Instance.LaunchNewBieBattle();
	}

	public void OnBattleEnd()
	{
		NewbieGuideMBInfo guide_info = GetGuideInfoByID(3);
		guide_content.text = guide_info.Content;
		UIEventListener.Get(operate_btn.gameObject).onClick = NextStep4;
	}

	public void NextStep4(GameObject obj)
	{
		NewbieGuideMBInfo guide_info = GetGuideInfoByID(4);
		guide_content.text = guide_info.Content;
		UIEventListener.Get(operate_btn.gameObject).onClick = NextStep5;
	}

	public void NextStep5(GameObject obj)
	{
		DismissPanel();

		// The quest window builds its current quest in its own Start.
		U3dCmn.GetObjFromPrefab("NewbieQuestWin");
		TaskManager.instance.FinishNewbieGuide();
	}

	public void LastStep(GameObject obj)
	{
		NewbieGuideMBInfo guide_info = GetGuideInfoByID(5);
		guide_content.text = guide_info.Content;
		UIEventListener.Get(operate_btn.gameObject).onClick = FinishNewbieGuide;
	}

	public void FinishNewbieGuide(GameObject obj)
	{
		DismissPanel();

		TaskManager.instance.FinishNewbieQuest();
		// 400 is the locate type that NewbieQuestManager.GetLocateType returns for ID 10.
		U3dCmn.SendMessage("CityMap", "LocateArrow", 400);

		QuestManager.Instance.ReqContinuesLoginReward(true);

		// This static flag makes NewbieQuestManager skip its arrow handling, quest flags and
		// completion checks from now on.
		NewbieQuestManager.finish_newbie = true;
	}

	NewbieGuideMBInfo GetGuideInfoByID(uint ID)
	{
		NewbieGuideMBInfo guide_info = new NewbieGuideMBInfo();

		// An ID missing from the map returns a newly constructed object rather than null, so
		// callers read Content without a null check.
		if (CommonMB.NewbieGuideMBInfo_Map.Contains(ID)) {
			guide_info = (NewbieGuideMBInfo)CommonMB.NewbieGuideMBInfo_Map[ID];
		}

		return guide_info;
	}
}
