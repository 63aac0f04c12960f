/*
 * Window that lists arena challenge logs: OpenWindow creates it from the prefab at the next depth,
 * Start asks ArenaManager for the log, and InitialData builds the grid from ArenaManager's
 * challenge_log_list with one ChallengeLogItem per entry. DismissPanel gives the depth back and
 * destroys the window.
 */
using UnityEngine;
using GAMEAPP;
using GAMECMD;
using CMNCMD;

public class ChallengeLogWin : MonoBehaviour {

	// Use this for initialization
	void Awake () 
	{
		if (U3dCmn.GetDeviceType() == DEVICE_TYPE.IPHONE)
        {
			this.transform.localScale = CommonData.iphonescale;
		}
		else if (U3dCmn.GetDeviceType() == DEVICE_TYPE.IPAD)
        {
			this.transform.localScale = CommonData.ipadscale;
		}
	}

	void Start()
	{
		ArenaManager.instance.GetChallengeLog();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public static GameObject OpenWindow()
	{
		GameObject window = U3dCmn.GetObjFromPrefab("Arena/ChallengeLogWin");
		if (window != null)
        {
			window.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
		return window;
	}

	void DismissPanel()
	{
		// Releases the depth taken in OpenWindow, using the z the window was placed at.
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}
	
	public UIGrid log_grid;
	public GameObject log_item;

	public void InitialData()
	{
		// Old rows are removed first, so a repeat call replaces the list instead of adding to it.
		U3dCmn.DeleteChildObj(log_grid.gameObject);
		int size = ArenaManager.instance.challenge_log_list.Count;
		for (int i = 0; i < size; ++i)
		{
			// Names are zero-padded, e.g. index 7 gives Log07.
			string name = string.Format("Log{0:D2}", i);
			GameObject copy_log_item = NGUITools.AddChild(log_grid.gameObject, log_item);
			copy_log_item.name = name;
			copy_log_item.GetComponent<ChallengeLogItem>().InitialData(ArenaManager.instance.challenge_log_list[i]);
		}
		log_grid.Reposition();
	}
}
