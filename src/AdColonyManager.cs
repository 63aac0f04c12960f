/*
 * Holds static AdColony settings read from shared configuration, plus video callbacks that only
 * print their outcome to the log.
 */
using UnityEngine;

public class AdColonyManager : MonoBehaviour {
	public static int open_adcolony;
	public static string zone_id_str = string.Empty;
	public static string app_id_str = string.Empty;
	
	public AdColonyManager(){
		
	}

	void Awake(){
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	public static void InitialAdColony(){
		// Common definition number 15 decides the value of `open_adcolony`.
		open_adcolony = U3dCmn.GetCmnDefNum(15);
		
		// Both keys must exist before either value is copied, so a config map with only one of
		// them leaves both IDs empty.
		if(CommonMB.Config_Map.Contains("ADCOLONY_ZONE") && CommonMB.Config_Map.Contains("ADCOLONY_APPID")){
			zone_id_str = (string)CommonMB.Config_Map["ADCOLONY_ZONE"];
			app_id_str = (string)CommonMB.Config_Map["ADCOLONY_APPID"];
		}
	}

	// are ad video available for playing
	public static bool IsAdVideoAvailable(){
		bool is_available = true;
		return is_available;
	}
	
	public static void PlayV4VC()
	{

	}

	public static bool ShowV4VC(){
		return false;
	}
	
	public static void OnVideoStarted()
	{
		print("On Video Started");
	}
	
	public static void OnVideoFinished(bool ad_shown)
	{
		print("On Video Finished");
	}
	
	//Callback executed when a V4VC attempt is completed.
	public static void OnV4VCResult(bool success, string name, int amount)
	{
		// The `name` and `amount` values are only logged here, and no reward is applied in this
		// method.
		if (success)
		{
			MonoBehaviour.print("V4VC SUCCESS: name = " + name + ", amount = " + amount);
		}
		else
		{
			MonoBehaviour.print("V4VC FAILED!");
		}
	}
}
