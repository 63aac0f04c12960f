/*
 * Places one stage icon on the stage map and routes a tap to the team list or to the loot preview.
 * InitialData halves the item's scale, positions it from the stage description and hides the lock
 * icon when the stage is unlocked.
 */
using UnityEngine;

public class BTStageItem : MonoBehaviour {
 public tk2dSprite stage_icon;
	public tk2dSprite lock_icon;
	
	private BTDesc now_info;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitialData(BTDesc info)
	{
		gameObject.transform.localScale = new Vector3(0.5f,0.5f,1f);
		gameObject.transform.localPosition = new Vector3(info.PosX,info.PosY,0);
		now_info = info;
		stage_icon.spriteId = stage_icon.GetSpriteIdByName(info.IconName);
		// A stage is open up to one past the highest cleared stage: with nMaxStage3 = 3, stages
		// 1–4 are unlocked. The lock is only ever hidden here, never shown again.
		if(info.ID<=BTManager.instance.bt_status.nMaxStage3+1){
			lock_icon.gameObject.SetActive(false);
		}
	}
	
	public void OpenStageInfoWin()
	{
		// An open stage becomes BTManager.now_stage before the team list opens, so the team list
		// reads this stage. A locked stage only shows its loot.
		if(now_info.ID<=BTManager.instance.bt_status.nMaxStage3+1){
			BTManager.instance.now_stage = now_info.ID;
			GameObject team_win = BTTeamListWin.OpenWindow();
		}else{
			GameObject win = BTLootInfoWin.OpenWindow();
			
			if (win != null) {
				win.GetComponent<BTLootInfoWin>().InitialData(now_info.ID);
			}
		}
	}
	
	void SureResetTryNum(GameObject obj)
	{
		BTManager.instance.OpenResetTryNumWin();
	}
}
