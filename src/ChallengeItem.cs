/*
 * Fills one arena opponent row with rank, name and level, and sends its two buttons to
 * ArenaManager or the player card, both keyed by the stored unit's account id.
 */
using UnityEngine;

public class ChallengeItem : MonoBehaviour
{
	public UILabel rank_label;
	public UILabel name_label;
	public UILabel level_label;
	public UIImageButton challenge_btn;
	
	private GAMECMD.ArenaUnit now_unit;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void InitialData(GAMECMD.ArenaUnit unit)
	{
		now_unit = unit;
		
		rank_label.text = unit.nRank1.ToString();
		name_label.text = DataConvert.BytesToStr(unit.szName4);
		level_label.text = unit.nLevel5.ToString();
		
		// The challenge button is disabled and greyed while a cooldown remains or no challenges
		// are left; for example, zero challenges left disables it even when there is no cooldown.
		if(ArenaManager.instance.challenge_left_time > 0 || ArenaManager.instance.left_challenge_times == 0)
		{
			challenge_btn.GetComponent<Collider>().enabled = false;
			challenge_btn.target.spriteName = "attack_btn_black";
		}
		else
		{
			challenge_btn.GetComponent<Collider>().enabled = true;
			challenge_btn.target.spriteName = "attack_btn";
		}
	}
	
	public void ChallengeTarget()
	{
		ArenaManager.instance.ChallengeTarget(now_unit.nAccountID2);
	}
	
	public void OpenPlayerCard()
	{
		PlayerInfoManager.instance.OpenPlayerCardWin(now_unit.nAccountID2,true);
	}
}
