/*
 * Small action popup for the player whose ID is in the static account_id, which must be set before
 * the buttons are used. Each action sends an add-friend or add-to-blacklist request through
 * FriendManager, then closes the window through DismissPanel.
 */
using UnityEngine;

public class SNSWin : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by every instance and keeps its last value between openings.
	/// </summary>
	public static ulong account_id;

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
		GameObject sns_win = U3dCmn.GetObjFromPrefab("Friend/SNSWin");
		if(sns_win != null)
		{
			sns_win.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}
		return sns_win;
	}

	private void DismissPanel()
	{
		CommonData.SubDepth(this.transform.localPosition.z);
		Destroy(gameObject);
	}

	private void AddFriend()
	{
		// The window closes right after sending, without waiting for the request to finish.
		FriendManager.instance.AddFriend(account_id);
		DismissPanel();
	}

	private void AddBlackList()
	{
		FriendManager.instance.AddBlackList(account_id);
		DismissPanel();
	}


}
