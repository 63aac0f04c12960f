using UnityEngine;

/// <summary>
/// A pop-up notice: the opener fills title_label and text_label, then sends RevealPanel
/// (BuildingManager.OpenJinKuangExplainWin shows an instance's rules this way).
/// </summary>
public class BulletinWin : MonoBehaviour
{
	public UILabel title_label;
	public UILabel text_label;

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
