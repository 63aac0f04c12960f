using UnityEngine;

/// <summary>
/// One dragon (world boss city) in the Dragon Tamer list. Clicked (OpenDragonInfo), it asks for the
/// dragon's details, which open DragonInfoWin.
/// </summary>
public class DragonItem : MonoBehaviour
{
	public UILabel name_label;
	public UILabel level_label;
	public UILabel force_label;
	public UISlider force_slider;

	private uint pos_x;
	private uint pos_y;

	public void InitialData(GAMECMD.WorldBossCityListUnit unit)
	{
		pos_x = unit.nPosX3;
		pos_y = unit.nPosY4;
		name_label.text = DataConvert.BytesToStr(unit.szName2) + " [" + unit.nPosX3 + "," + unit.nPosY4 + "]";
		level_label.text = "Lv." + unit.nLevel5;
		force_label.text = U3dCmn.GetNumStr(unit.nArmyForce6) + "/" + U3dCmn.GetNumStr(unit.nTotalArmyForce7);
		force_slider.sliderValue = unit.nTotalArmyForce7 == 0 ? 0f : (float)unit.nArmyForce6 / unit.nTotalArmyForce7;
	}

	public void OpenDragonInfo()
	{
		DragonTamerManager.Instance.GetDragonInfo(pos_x, pos_y);
	}
}
