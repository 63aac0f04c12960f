/*
 * Small window that shows one guild development value formatted into tip 194. OpenWindow places it
 * at the depth given by CommonData.GetDepth, and DismissPanel hands that depth back through
 * SubDepth before destroying the object.
 */
using UnityEngine;

public class GIBattleLogWin : MonoBehaviour
{
	public UILabel guild_dev_label;

	void Awake()
	{
		if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			this.transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			this.transform.localScale = CommonData.ipadscale;
		}
	}

	void Start()
	{
	
	}

	void Update()
	{
	
	}

	public static GameObject OpenWindow()
	{	
		GameObject prefab = U3dCmn.GetObjFromPrefab("Guild/GIBattleLogWin");
		if(prefab != null)
		{
			prefab.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}
		
		return prefab;
	}

	private void DismissPanel()
	{
		CommonData.SubDepth(this.transform.localPosition.z);
		Destroy(gameObject);
	}

	public void InitialData(uint dev)
	{
		guild_dev_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(194), dev);
	}
}
