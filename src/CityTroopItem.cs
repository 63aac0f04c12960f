/*
 * Shows one troop stack as a row with a count badge, in two modes. InitialData shows the player's
 * own count from SoldierManager. InitialDefenseData plays a troop animation and shows the passed
 * unit's count. Each Open method opens ArmyDetailInfoWin for the stored unit, and the defense one
 * first sets that window's static show_defense_troop flag.
 */
using UnityEngine;
using GAMEAPP;
using GAMECMD;
using CMNCMD;

public class CityTroopItem : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public UILabel num_label;
	public UISlicedSprite num_bg;
	public tk2dAnimatedSprite defense_troop_anim;
	
	private ArmyUnit now_unit;
	
	public void InitialData(ArmyUnit army_unit)
	{
		now_unit = army_unit;
		// The count shown comes from the player's own record for the same ID and level, not from
		// the passed unit.
		ArmyUnit my_unit = SoldierManager.instance.GetMySoldierInfo(army_unit.nExcelID1, army_unit.nLevel2);
		num_label.text = my_unit.nNum3.ToString();
		// The badge background is widened to the label's horizontal offset plus 12, keeping its y
		// and z scale.
		num_bg.transform.localScale = new Vector3(U3dCmn.GetLabelOffsetX(num_label) + 12, num_bg.transform.localScale.y, num_bg.transform.localScale.z);
	}

	public void OpenTroopInfo()
	{
		GameObject obj = ArmyDetailInfoWin.OpenWindow();
		if (obj != null)
		{
			obj.GetComponent<ArmyDetailInfoWin>().InitialData(now_unit);
		}
	}
	
	public void InitialDefenseData(ArmyUnit army_unit)
	{
		string animaton_name = GetTroopAnimName (false, (int)army_unit.nExcelID1, (int)army_unit.nLevel2);
		defense_troop_anim.Play(animaton_name);
		
		now_unit = army_unit;
		num_label.text = army_unit.nNum3.ToString();
		num_bg.transform.localScale = new Vector3(U3dCmn.GetLabelOffsetX(num_label) + 12, num_bg.transform.localScale.y, num_bg.transform.localScale.z);
	}
	
	public void OpenDefenseTroopInfo()
	{
		GameObject obj = ArmyDetailInfoWin.OpenWindow();
		if (obj != null)
		{
			ArmyDetailInfoWin.show_defense_troop = true;
			obj.GetComponent<ArmyDetailInfoWin>().InitialData(now_unit);
		}
	}

	/// <summary>
	/// Builds an animation path from type and level, e.g. type 1 level 3 gives
	/// citytroop/tank/level3, and type 3 level 2 with attack false gives
	/// aircraft/stay/level2/right. Unknown types get no prefix and yield just levelN.
	/// </summary>
	public string GetTroopAnimName (bool attack, int soldier_type, int level)
	{
		string animation_name = string.Empty;
		// Construct path
		switch (soldier_type)
		{
		case 1:
			animation_name += "citytroop/tank/";
			break;
		case 2:
			animation_name += "citytroop/howitzer/";
			break;
		case 3: // Aircraft
			animation_name += "aircraft/stay/";
			break;
		case 4: // Rocket
			animation_name += "citytroop/rocket/";
			break;
		default:
			break;
		}
		// Deal with rocket
		if (soldier_type == 4   &&  level >= 100)
		{
			animation_name = "citytroop/rocket/level" + level;
		}
		else
		{
			animation_name = animation_name + "level" + level;
		}
		// Add direction for aircraft
		if (soldier_type == 3)
		{
			if (attack)
			{
				animation_name += "/left";
			}
			else
			{
				animation_name += "/right";
			}
		}
		return animation_name;
	}
}
