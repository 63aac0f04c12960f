using UnityEngine;

/// <summary>
/// Switches between the main city ("CityMap") and the world map, and points the map at a
/// coordinate. WorldMap registers its root in world_map_obj when it starts.
/// </summary>
public class SceneManager : MonoBehaviour
{
	public static GameObject world_map_obj = null;
	static GameObject city_map_obj = null;

	private static SceneManager mInst = null;
	public static SceneManager instance
	{
		get {
			if (mInst == null) {
				mInst = FindObjectOfType(typeof(SceneManager)) as SceneManager;
				if (mInst == null) {
					GameObject go = new GameObject ("SceneManager");
					DontDestroyOnLoad (go);
					mInst = go.AddComponent<SceneManager> ();
				}
			}
			return mInst;
		}
	}

	bool IsWorldMapShown()
	{
		return world_map_obj != null && world_map_obj.activeSelf;
	}

	/// <summary>
	/// Hides the city and shows the map, made from its prefab the first time.
	/// </summary>
	void ShowWorldMap()
	{
		if (city_map_obj == null)
		{
			city_map_obj = GameObject.Find("CityMap");
		}
		if (city_map_obj != null)
		{
			city_map_obj.SetActive(false);
		}
		if (world_map_obj == null)
		{
			world_map_obj = U3dCmn.GetObjFromPrefab("WorldMap/WorldMap");
		}
		else
		{
			world_map_obj.SetActive(true);
		}
	}

	/// <summary>
	/// Opens the map on the player's city.
	/// </summary>
	public void OpenWorldMap()
	{
		ShowWorldMap();
		LocateMe();
	}

	/// <summary>
	/// Opens the map on (x, y).
	/// </summary>
	public void OpenGlobalMapLocation(int x, int y)
	{
		ShowWorldMap();
		TiledStorgeCacheData.instance.GPSSetLocation(x, y);
	}

	/// <summary>
	/// Points the map at the player's city, e.g. after it moved.
	/// </summary>
	public void LocateMe()
	{
		TiledStorgeCacheData.instance.GPSSetLocation((int)CommonData.player_online_info.PosX, (int)CommonData.player_online_info.PosY);
	}

	/// <summary>
	/// From the map back to the city, or from the city to the map.
	/// </summary>
	public void SwitchScene()
	{
		if (IsWorldMapShown())
		{
			world_map_obj.SetActive(false);
			if (city_map_obj != null)
			{
				city_map_obj.SetActive(true);
			}
		}
		else
		{
			OpenWorldMap();
		}
	}
}
