/*
 * A window component that scales itself in Awake for iPhone or iPad. OpenWindow creates it from
 * the Setting/TermWin prefab at the next depth from CommonData. DismissPanel hands that depth back
 * through CommonData.SubDepth before destroying it, so the two calls pair up.
 */
using UnityEngine;

public class TermWin : MonoBehaviour {	
	public UILabel term_title;
	public UILabel content_label;
	
	void Awake ()
	{
		if( U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE )
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if( U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD )
		{
			transform.localScale = CommonData.ipadscale;
		}
	}
	
	// Use this for initialization
	void Start () 
	{		
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
	
	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("Setting/TermWin");
		if( obj != null )
		{
			obj.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}		
		return obj;
	}
	
	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);		
	}
}
