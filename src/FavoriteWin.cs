/*
 * Shows FavoriteManager's bookmarks as rows. The window opens at a new depth, draws once in Start,
 * and rebuilds its rows whenever InitialData runs again after the manager's replies. DismissPanel
 * gives the depth back.
 */
using UnityEngine;

/// <summary>
/// 收藏夹: one FavoriteItem row per bookmark of FavoriteManager.
/// </summary>
public class FavoriteWin : MonoBehaviour
{
	public GameObject favorite_item;
	public UIGrid favorite_grid;
	public UIDraggablePanel favorite_panel;

	void Awake()
	{
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}

	void Start()
	{
		InitialData();
	}

	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("Favorite/FavoriteWin");
		if (obj != null)
		{
			// Paired with SubDepth in DismissPanel, which returns this same z.
			obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
		return obj;
	}

	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	void InitialData()
	{
		// Old rows are destroyed before the rebuild, so a redraw after a reply does not duplicate
		// the rows.
		U3dCmn.DeleteChildObj(favorite_grid.gameObject);
		for (int i = 0; i < FavoriteManager.instance.mark_list.Count; i++)
		{
			GameObject item = NGUITools.AddChild(favorite_grid.gameObject, favorite_item);
			item.name = string.Format("item{0:D2}", i);
			item.GetComponent<FavoriteItem>().InitialData(FavoriteManager.instance.mark_list[i]);
		}
		favorite_grid.Reposition();
		// The grid is repositioned before the panel, so the scroll view is reset against the new
		// row layout.
		favorite_panel.ResetPosition();
	}
}
