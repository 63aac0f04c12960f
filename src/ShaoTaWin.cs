using UnityEngine;

/// <summary>
/// The watchtower's pop-up (BuildingManager.OpenShaoTaWin): it shows the prefab's own content;
/// RevealPanel puts it in front, DismissPanel closes it.
/// </summary>
public class ShaoTaWin : MonoBehaviour
{
	void RevealPanel()
	{
		transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
	}

	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}
}
