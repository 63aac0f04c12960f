/*
 * Shows the guild instance stages on a wide map that scrolls sideways with one finger. Awake
 * scales for the device, sets the scroll limit and the top bar, and builds one hidden item per
 * stage from the CommonMB table. InitialData then shows and fills the stages the server reports,
 * matched by 1-based stage number. Dragging works only while this window is at the top depth.
 */
using UnityEngine;
using CMNCMD;

public class GuildInstanceScene : MonoBehaviour {

	public GameObject scene_obj;
	public GameObject bg_obj;
	public GameObject top_bar;
	public GameObject stage_root;
	public GameObject stage_item;

	/// <summary>
	/// Fixed room for 20 stage items, filled in table order, so index i holds stage i+1.
	/// </summary>
	private GameObject[] stage_array = new GameObject[20];
	private string stage_str = "Stage";

	private Vector3 lastPosition;
	private bool isPressed;

	private bool candrag;

	//移动范围
	private float xmin = -656;
	void Awake()
	{
		float offset = 0;
		// On phones the scroll limit and the top bar and background are adjusted: iPhone 5 gets a
		// limit of -568 and a 44-unit shift. iPhone X and Android phones add twice
		// DeviceUtils.offset to the negative limit, which shortens the range.
		if(U3dCmn.GetDeviceType() == DEVICE_TYPE.IPHONE)
		{
			base.transform.localScale = CommonData.iphonescale;
			if(U3dCmn.GetIphoneType() == IPHONE_TYPE.IPHONE5)
			{
				xmin = -568;
				top_bar.transform.localPosition += new Vector3(44, 0, 0);
				bg_obj.transform.localPosition -= new Vector3(44, 0, 0);
			}
			else if(U3dCmn.GetIphoneType() == IPHONE_TYPE.IPHONEX)
            {
                xmin += DeviceUtils.offset * 2;
                top_bar.transform.localPosition += new Vector3(DeviceUtils.offset , 0, 0);
                bg_obj.transform.localPosition -= new Vector3(DeviceUtils.offset, 0, 0);
            }
            else if (U3dCmn.GetIphoneType() == IPHONE_TYPE.ANDROIDPHONE)
            {
                xmin += DeviceUtils.offset * 2;
                top_bar.transform.localPosition += new Vector3(DeviceUtils.offset, 0, 0);
                bg_obj.transform.localPosition -= new Vector3(DeviceUtils.offset, 0, 0);
            }
        }
		else if(U3dCmn.GetDeviceType() == DEVICE_TYPE.IPAD)
		{
			base.transform.localScale = CommonData.ipadscale;
			// Tablets only raise the top bar by 20 units.
			offset = 20;
		}

		if(top_bar != null)
		{
			top_bar.transform.localPosition += new Vector3(0, offset, 0);
		}

		CreateStage();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Touches are ignored unless this window has the highest depth, so a window opened over it
		// does not scroll it.
		if (CommonData.GetMaxDepth() == base.transform.localPosition.z)
		{
			candrag = true;
		}
		else
		{
			candrag = false;
		}
		
		if (candrag)
		{
			if (Input.touchCount > 0)
			{
				//Touch的count是1
				if (Input.touchCount == 1 )
				{
					Touch touch = Input.touches[0];
					switch (touch.phase)
					{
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
							DragScreen();
							break;
						default:
							break;
					}	
					
				}	
			}
			// The last position is updated every frame while no touch is pressed; during a drag it
			// is kept so small moves add up.
			if (!isPressed)
			{
				lastPosition = Input.mousePosition;
			}
		}
	}
	
	
	void DragScreen()
	{
		// move is the reverse of the finger's shift and is subtracted from x. Dragging right by 50
		// at x = -100 gives move.x = -50 and a next x of -50. Shifts under 3 units are skipped,
		// and the result is clamped to the range xmin to 0.
		Vector3 move = -(Input.mousePosition - lastPosition);
		if (Mathf.Abs(move.x) < 3)
		{
			return;	
		}
		float next_X = scene_obj.transform.localPosition.x - move.x;
		if (next_X > 0)
		{
			next_X = 0;
		}
		if (next_X < xmin)
		{
			next_X = xmin;
		}
		
		lastPosition = Input.mousePosition;
		scene_obj.transform.localPosition = new Vector3(next_X, scene_obj.transform.localPosition.y, scene_obj.transform.localPosition.z);
	}

	
	public static GameObject OpenWindow()
	{
		GameObject scene_obj = U3dCmn.GetObjFromPrefab("Guild/GuildInstanceScene");
		if(scene_obj != null)
		{
			scene_obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
		return scene_obj;
	}

	void DismissPanel()
	{
		CommonData.SubDepth(base.transform.localPosition.z);
		Destroy(gameObject);
	}

	void CreateStage()
	{
		for(int i = 0;i < CommonMB.GuildInstanceInfo_List.Count;i++)
		{
			GuildInstanceInfo info = CommonMB.GuildInstanceInfo_List[i];
			
			GameObject stage_obj = NGUITools.AddChild(stage_root, stage_item);
			// Item names are "Stage" followed by the 0-based index.
			stage_obj.name = stage_str + i;
			stage_obj.GetComponent<GuildInstanceStageItem>().InitialStage(info);
			stage_obj.SetActive(false);
			stage_array[i] = stage_obj;
		}
	}

	public void InitialData(GAMECMD.EliteChallengeStageStatus[] stage_data)
	{
		for(int i = 0;i < stage_data.Length;i++)
		{			
			// Stage numbers start at 1, so stage n uses slot n-1; stages missing from the reply
			// stay hidden.
			GameObject stage_obj = stage_array[stage_data[i].nStage1 - 1];
			stage_obj.SetActive(true);

			stage_obj.GetComponent<GuildInstanceStageItem>().InitialStageInfo(stage_data[i]);
		}
	}


	public void SetStageGotReard(uint stage)
	{
		// A fresh status with only stage, finished and fetched set; its other fields keep their
		// defaults, and the item is redrawn from this status alone.
		GAMECMD.EliteChallengeStageStatus status = new GAMECMD.EliteChallengeStageStatus();
		status.nStage1 = stage;
		status.bFinished4 = 1;
		status.bFetched5 = 1;
		GameObject stage_obj = stage_array[stage - 1];
		stage_obj.GetComponent<GuildInstanceStageItem>().InitialStageInfo(status);
	}
}
