/*
 * Window holding an input for a member name; it opens at the next depth from CommonData.GetDepth,
 * and DismissPanel releases that depth through SubDepth before destroying itself.
 */
using UnityEngine;

public class GuildAbdicateWin : MonoBehaviour
{
	public UIInput member_name_label;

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
		GameObject prefab = U3dCmn.GetObjFromPrefab("Guild/GuildAbdicateWin");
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

}
