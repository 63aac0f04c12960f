/*
 * Fills one achievement reward row. It shows the point threshold and a done or not-done sprite,
 * chosen by comparing the player's current score with that threshold, and adds one child icon per
 * reward entry. The two init methods do the same work and differ only in which manager's counter
 * they compare: point_num or medal_num. Each reward string holds comma-separated entries, and each
 * entry is three '*'-separated unsigned numbers: type, amount and icon.
 */
using UnityEngine;
using GAMECMD;

public class AchieveRewardItem : MonoBehaviour {
	public GameObject reward_item;
	public UISprite finish_icon;
	public GameObject reward_obj;
	public UILabel point_label;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// RiseofEmpireWin calls this once per tier. An entry that does not split into exactly three
	/// parts is skipped, but x still comes from its index i, so it leaves a gap:
	/// "1*500*3,bad,2*10*4" puts items at x=0 and x=100. A non-numeric part makes uint.Parse throw
	/// and stops the loop.
	/// </summary>
	public void InitiaRiseofEmpireData(AchieveReward reward_info){
		int PositionGap = 50;
		point_label.text = reward_info.Points.ToString ();
		
		// The comparison is >=, so a score equal to the threshold already counts as reached.
		if (RiseofEmpireManager.Instance.point_num >= reward_info.Points) {
			finish_icon.spriteName = "duihao";
		} else {
			finish_icon.spriteName = "xhao";
		}
		
		string reward_str = reward_info.RewardStr;
		string[] reward_ary = reward_str.Split(new char[]{','});
		for (int i = 0; i < reward_ary.Length; i++)
		{
			string[] reward_unit = reward_ary[i].Split(new char[]{'*'});
			if(reward_unit.Length != 3)
			{
				continue;
			}
			uint TypeID = uint.Parse(reward_unit[0]);
			uint reward_num = uint.Parse(reward_unit[1]);
			uint IconID = uint.Parse(reward_unit[2]);
			
			GameObject bg = NGUITools.AddChild(reward_obj, reward_item);
			bg.transform.localPosition = new Vector3 (i * PositionGap, 0, 0);
			bg.name = string.Format("item{0:D2}",i);
			
			// The icon and amount go to the first UISprite and the first UILabel found under the
			// reward_item prefab copy.
			bg.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconNameByTypeID (TypeID, IconID);
			bg.GetComponentInChildren<UILabel>().text = "+" + reward_num;
		}
	}
	
	/// <summary>
	/// Same parsing and layout as InitiaRiseofEmpireData, but the done check compares against
	/// DragonTamerManager's medal_num.
	/// </summary>
	public void InitiaDragonTamerData(AchieveReward reward_info){
		int PositionGap = 50;
		point_label.text = reward_info.Points.ToString ();
		
		if (DragonTamerManager.Instance.medal_num >= reward_info.Points) {
			finish_icon.spriteName = "duihao";
		} else {
			finish_icon.spriteName = "xhao";
		}
		
		string reward_str = reward_info.RewardStr;
		string[] reward_ary = reward_str.Split(new char[]{','});
		for (int i = 0; i < reward_ary.Length; i++)
		{
			string[] reward_unit = reward_ary[i].Split(new char[]{'*'});
			if(reward_unit.Length != 3)
			{
				continue;
			}
			uint TypeID = uint.Parse(reward_unit[0]);
			uint reward_num = uint.Parse(reward_unit[1]);
			uint IconID = uint.Parse(reward_unit[2]);
			
			GameObject bg = NGUITools.AddChild(reward_obj, reward_item);
			bg.transform.localPosition = new Vector3 (i * PositionGap, 0, 0);
			bg.name = string.Format("item{0:D2}",i);
			
			bg.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconNameByTypeID (TypeID, IconID);
			bg.GetComponentInChildren<UILabel>().text = "+" + reward_num;
		}
	}
}
