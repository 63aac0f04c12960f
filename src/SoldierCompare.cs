using UnityEngine;
using System.Collections;
using GAMECMD;

/// <summary>
/// Orders ArmyUnit objects for ArrayList.Sort from the highest nLevel2 down. Units with equal
/// levels are ordered from the higher nExcelID1 down, and units equal on both return 0.
/// </summary>
public class SoldierCompare : IComparer {

	public SoldierCompare()
	{
	}

	public int Compare(object a, object b)
	{
		ArmyUnit soldier_a = (ArmyUnit)a;
		ArmyUnit soldier_b = (ArmyUnit)b;

		int result = 0;

		if(soldier_a.nLevel2 < soldier_b.nLevel2)
		{
			result = 1;
		}
		else if(soldier_a.nLevel2 > soldier_b.nLevel2)
		{
			result = -1;
		}
		else if(soldier_a.nLevel2 == soldier_b.nLevel2)
		{
			if(soldier_a.nExcelID1 < soldier_b.nExcelID1)
			{
				result = 1;
			}
			else if(soldier_a.nExcelID1 > soldier_b.nExcelID1)
			{
				result = -1;
			}
		}

		return result;
	}
}
