/*
 * One entry in BuildWin's grid: InitialData stores a BuildingDesc and shows its icon, name and
 * text, and OpenBuildingInfoWin hands that stored desc to build_win's detail panel.
 */
using UnityEngine;

public class BuildingItem : MonoBehaviour 
{
	public UISprite building_icon;
	public UILabel building_name;
    public UILabel building_desc_label;
	public BuildWin build_win;
	private BuildingDesc now_building;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	public void InitialData(BuildingDesc info)
	{
		now_building = info;
		building_icon.spriteName = U3dCmn.GetBuildingIcon(info.ID);
		building_name.text = info.Name;
        building_desc_label.text = info.Desc;
	}
	private void OpenBuildingInfoWin()
	{
		build_win.OpenBuildingInfoPanel(now_building);
	}
}
