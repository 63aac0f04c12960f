/*
 * A level button on a stage screen. InitialData shows it locked, with no collider and no stars.
 * InitialStarData unlocks it and colors its stars from the server record. A click asks stage_win
 * to open the deploy window for the one-based level.
 */
using GAMECMD;
using UnityEngine;

public class VPLevelTemplate : MonoBehaviour
{
	public UISprite level_icon;
	public UISprite lock_icon;
	public GameObject star_obj;
	public VPStageWin stage_win;
	
	private int now_level;
	private string mPretty;
	public int stage = 1;
	
	void Awake ()
	{
	
	}
	
	void Start ()
	{
	
	}
	
	public void InitialData (uint stage, int level)
	{
		now_level = level;
		level_icon.spriteName = U3dCmn.GetVPLevelIconName (stage, (uint)(level + 1));
		lock_icon.gameObject.SetActive (true);
		gameObject.GetComponent<Collider> ().enabled = false;
		star_obj.SetActive (false);
	}
	
	public void InitialStarData (VictorPathLevelStar star_info)
	{
		lock_icon.gameObject.SetActive (false);
		gameObject.GetComponent<Collider> ().enabled = true;
		star_obj.SetActive (true);
		int i = 0;
		// With nStar2 of 2, Star1 and Star2 turn active and Star3 black; i carries over into the
		// second loop.
		for (; i < star_info.nStar2; i++) {
			GameObject obj = U3dCmn.GetChildObjByName (star_obj, "Star" + (i + 1));
			if (obj != null) {
				obj.GetComponent<UISprite> ().spriteName = "star_active";
			}
		}
		for (; i < 3; i++) {
			GameObject obj = U3dCmn.GetChildObjByName (star_obj, "Star" + (i + 1));
			if (obj != null) {
				obj.GetComponent<UISprite> ().spriteName = "star_black";
			}
		}
	}
	
	private void OnClick ()
	{
		if (stage_win != null) {
			stage_win.OpenVPDeployWin (now_level + 1);
		}
	}
}
