using UnityEngine;

/// <summary>
/// The main city view, the scene object "CityMap": one finger pans MainCityObj while DragControl
/// holds touch_enabel. The newbie guide points at a building (its Excel ID, e.g. 1 castle, 2
/// university, 4 barrack, 200 mint) with city_prompt_arrow, and at a control of the UI (ids 300
/// and up) with ui_prompt_arrow.
/// </summary>
public class MainCity : MonoBehaviour
{
	public GameObject MainCityObj;
	public GameObject city_prompt_arrow;
	public GameObject ui_prompt_arrow;

	public static bool touch_enabel = false;

	private Vector3 PrePosition;

	void Awake()
	{
		city_prompt_arrow.SetActive(false);
		ui_prompt_arrow.SetActive(false);
	}

	void Update()
	{
		if (touch_enabel && Input.touchCount == 1)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				PrePosition = Input.mousePosition;
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				MainCityObj.transform.localPosition += Input.mousePosition - PrePosition;
				PrePosition = Input.mousePosition;
			}
		}
	}

	/// <summary>
	/// The building of this sort in the city, or null.
	/// </summary>
	Transform FindBuilding(int building_sort)
	{
		foreach (CityBuilding building in GetComponentsInChildren<CityBuilding>())
		{
			if (building.excel_id == building_sort)
				return building.transform;
		}
		foreach (ResBuilding building in GetComponentsInChildren<ResBuilding>())
		{
			if (building.excel_id == building_sort)
				return building.transform;
		}
		return null;
	}

	public void LocateArrow(int building_sort)
	{
		if (building_sort >= 300)
		{
			ui_prompt_arrow.SetActive(true);
			return;
		}
		// Resource plots (100-102) are built in the farm, which then shows its own arrow.
		FarmCity.locate_farm = building_sort >= 100 && building_sort <= 102;
		Transform target = FindBuilding(building_sort);
		city_prompt_arrow.SetActive(target != null);
		if (target != null)
		{
			city_prompt_arrow.transform.position = target.position;
		}
	}

	/// <summary>
	/// Moves the city so that the building comes to the centre.
	/// </summary>
	public void LocatePosition(int building_sort)
	{
		Transform target = FindBuilding(building_sort);
		if (target != null)
		{
			MainCityObj.transform.localPosition = -target.localPosition;
		}
	}

	/// <summary>
	/// The building's window opened, so its arrow goes.
	/// </summary>
	public void RemoveArrow(int building_sort)
	{
		city_prompt_arrow.SetActive(false);
	}

	public void HideUIArrow()
	{
		ui_prompt_arrow.SetActive(false);
	}
}
