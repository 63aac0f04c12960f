/*
 * Stage map for this mode. A single-finger drag scrolls the background bg_obj sideways, clamped
 * between xstart and xmin, and stage buttons Stage0 onward open stages through VPManager. Awake
 * adapts the layout to the device and collects the stage children. InitialData then unlocks the
 * reached stages and hooks their clicks. Dragging works only while this window's z equals the top
 * depth, so a window opened over it stops the scrolling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GAMECMD;
using UnityEngine;

public class VPLaunchWin : MonoBehaviour
{
	public GameObject close_obj;
	public Transform top_bar;
	public Transform bottom_bar;
	public GameObject star_obj;
	public GameObject bg_obj;
	public GameObject anim_obj;
	public GameObject help_obj;
	public UILabel challenge_num_label;
	public UILabel total_star_label;
	
	private Vector3 lastPosition;
	private bool isPressed;
	private bool candrag;
	private float xstart;
	private float xmin = -583f;
	/// <summary>
	/// Holds Stage0 to Stage11. Awake fills it up to VPManager.STAGE_MAX, which must not exceed
	/// this length.
	/// </summary>
	private GameObject[] stage_array = new GameObject[12];
	private uint now_stage = 1;
	private string stage_str = "Stage";
	private ServerControl now_server_control;
	
	private void Awake ()
	{
		float offset = 0;
		if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPHONE) {
			transform.localScale = CommonData.iphonescale;
			if (U3dCmn.GetIphoneType () == CMNCMD.IPHONE_TYPE.IPHONE5) {
				close_obj.transform.localPosition += new Vector3 (44, 0, 0);
				star_obj.transform.localPosition -= new Vector3 (44, 0, 0);
				help_obj.transform.localPosition -= new Vector3 (44, 0, 0);
				xstart = 0f;
			} else if (U3dCmn.GetIphoneType () == CMNCMD.IPHONE_TYPE.IPHONEX) {
				close_obj.transform.localPosition += new Vector3(DeviceUtils.offset,0,0);
				star_obj.transform.localPosition -= new Vector3(DeviceUtils.offset,0,0);



				help_obj.transform.localPosition -= new Vector3(DeviceUtils.offset,0,0);
				// For example, with DeviceUtils.offset 88, xstart is -44 and xmin becomes -583 +
				// 44 = -539.
				xstart = -DeviceUtils.offset + 44;
				xmin -= xstart;
				if(U3dCmn.IsIphoneX())
				{
					close_obj.transform.localPosition += new Vector3(-15,0,0);
					star_obj.transform.localPosition += new Vector3(15,0,0);
					help_obj.transform.localPosition += new Vector3(15,0,0);
				}
			}else if(U3dCmn.GetIphoneType () == CMNCMD.IPHONE_TYPE.ANDROIDPHONE)
			{
				close_obj.transform.localPosition += new Vector3(DeviceUtils.offset,0,0);
				star_obj.transform.localPosition -= new Vector3(DeviceUtils.offset,0,0);
				help_obj.transform.localPosition -= new Vector3(DeviceUtils.offset,0,0);
				xstart = 0f;
			}
       } else if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPAD) {
			transform.localScale = CommonData.ipadscale;
			// On iPad the top and bottom bars are pushed 20 units further apart.
			offset = 20;
		}
		
		if (top_bar != null) {
			top_bar.localPosition += new Vector3 (0, offset, 0);
			bottom_bar.localPosition -= new Vector3 (0, offset, 0);
		}
		
		for (int i = 0; i < VPManager.STAGE_MAX; i++) {
			GameObject stage_obj = U3dCmn.GetChildObjByName (this.gameObject, stage_str + i);
			stage_array [i] = stage_obj;
		}
		
		// The map starts at its right-hand limit, xstart.
		bg_obj.transform.localPosition = new Vector3 (xstart, bg_obj.transform.localPosition.y, bg_obj.transform.localPosition.z);
		now_server_control = U3dCmn.GetServerControl (9);
	}
	
	void Start ()
	{
		PlayAnim ();
	}
	
	void Update ()
	{
		if (CommonData.GetMaxDepth () == transform.localPosition.z) {
			candrag = true;
		} else {
			candrag = false;
		}
		
		if (candrag) {
			if (Input.touchCount == 1) {
				Touch touch = Input.touches [0];
				switch (touch.phase) {
				case TouchPhase.Began:
					isPressed = true;
					lastPosition = Input.mousePosition;
					break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					isPressed = false;
					lastPosition = Input.mousePosition;
					break;
				case TouchPhase.Moved:
					DragScreen ();
					break;
				}
			}
			// Tracked every frame while no touch is pressed, so the first move after a press
			// measures from the latest position and small moves during a drag add up.
			if (!isPressed) {
				lastPosition = Input.mousePosition;
			}
		}
	}
	
	void DragScreen ()
	{
		// The background follows the finger: a move from x 200 to 150 gives offset.x 50, and
		// next_x lands 50 units left. Moves under 3 units return before lastPosition updates, so
		// they add up until they pass the threshold.
		Vector3 offset = -(Input.mousePosition - lastPosition);
		if (Mathf.Abs (offset.x) < 3) {
			return;
		}
        
		float next_x = bg_obj.transform.localPosition.x - offset.x;
		if (next_x > xstart) {
			next_x = xstart;
		}
		if (next_x < xmin) {
			next_x = xmin;
		}
		lastPosition = Input.mousePosition;
		bg_obj.transform.localPosition = new Vector3 (next_x, bg_obj.transform.localPosition.y, bg_obj.transform.localPosition.z);
	}
	
	public static GameObject OpenWindow ()
	{
		GameObject box_conform_win = U3dCmn.GetObjFromPrefab ("VP/VPLaunchWin");
		if (box_conform_win != null) {
			box_conform_win.transform.localPosition = new Vector3 (0, 0, CommonData.GetDepth ());
		}
		NewbieQuestManager.Instance.GuideVPSelectStage ();
		return box_conform_win;
	}
	
	public void InitialData ()
	{
		RefreshTotalStar ();
		uint max_stage = VPManager.Instance.max_stage;
		// The server control value picks the scroll width: above 10 the map can slide to -840,
		// otherwise to -583.
		if (now_server_control.Value > 10) {
			SetXmin (-840f);
		} else {
			SetXmin (-583f);
		}

		// The clamp keeps the loop from indexing past the collected stage objects.
		if (max_stage > VPManager.STAGE_MAX) {
			max_stage = VPManager.STAGE_MAX;
		}
		for (int i = 0; i < max_stage; i++) {
			GameObject lock_obj = U3dCmn.GetChildObjByName (stage_array [i], "Lock");
			lock_obj.SetActive (false);
			// Each call subscribes OpenVPStage again.
			UIEventListener.Get (stage_array [i].gameObject).onClick += OpenVPStage;
		}
	}

	public void SetXmin(float min)
	{
		// On iPhone X layouts the limit is shifted by xstart, so it stays relative to the moved
		// start position.
		if(U3dCmn.GetIphoneType() == CMNCMD.IPHONE_TYPE.IPHONEX)
		{
			xmin = min - xstart;
		}else
		{
			xmin = min;
		}
	}
	
	public void RefreshTotalStar ()
	{
		challenge_num_label.text = VPManager.Instance.try_num.ToString ();
		total_star_label.text = VPManager.Instance.total_star_num.ToString ();
	}
	
	private void DismissPanel ()
	{
		CommonData.SubDepth (transform.localPosition.z);
		Destroy (gameObject);
		NewbieQuestManager.Instance.HideUIPromptArrow();
	}
	
	private void OpenVPStage (GameObject obj)
	{
		int prettyLen = obj.name.Length;
		// Takes the digits after "Stage": Stage3 gives 3, and VPManager receives stage 4, because
		// the children count from zero and stages count from one.
		string prettyName = obj.name.Substring (stage_str.Length, prettyLen - stage_str.Length);
		now_stage = uint.Parse (U3dCmn.CheckNullStr (prettyName));
		VPManager.Instance.OpenVPSceneWin (now_stage + 1);
		
        NewbieQuestManager.Instance.HideUIPromptArrow();
	}
	
	private void InitialPropertyAdd ()
	{
			
        
	}
	
	public void PlayAnim ()
	{
		tk2dAnimatedSprite[] anim_array = anim_obj.GetComponentsInChildren<tk2dAnimatedSprite> ();
		if (anim_array != null) {
			for (int i = 0, max = anim_array.Length; i < max; i++) {
				StartCoroutine ("StartPlay", anim_array [i]);
			}
		}
	}
	
	IEnumerator StartPlay (tk2dAnimatedSprite anim)
	{
		// The integer Range excludes 5, so each animation starts after 0.1 to 0.4 s, which
		// staggers them.
		int rand = UnityEngine.Random.Range (1, 5);
		float delay = rand * 0.1f;
		yield return new WaitForSeconds (delay);
		anim.Play ();
	}
	
	private void OpenIntroWin ()
	{
		SettingWin.OpenCampaign = true;
		SettingWin.OpenWindow ();
	}
	
	public void ResetTryNum ()
	{
		VPManager.Instance.OpenResetTryNumWin ();
	}
}
