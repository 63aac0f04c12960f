/*
 * Keeps one CBManager component alive across scene loads and reads two config entries when asked.
 */
using UnityEngine;
public class CBManager : MonoBehaviour 
{
	public CBManager () {}

	//ONLY USE ONE INSTANCE!
	static CBManager mInst = null;

	/// <summary>
	/// The getter first looks for an existing component in the scene, then creates a new object
	/// marked DontDestroyOnLoad.
	/// </summary>
	public static CBManager instance
	{
		get
		{
			if (mInst == null)
			{
				mInst = FindObjectOfType(typeof(CBManager)) as CBManager;
				if (mInst == null)
				{
					GameObject go = new GameObject("ChartBoostManager");
					DontDestroyOnLoad(go);
					mInst = go.AddComponent<CBManager>();
				}
			}
			return mInst;
		}
	}
	
	 void Awake()
	{
		DontDestroyOnLoad (this.gameObject);
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	void OnEnable()
	{
	}

    public void InitialData()
    {
        // Both config keys must be present; if either is missing, nothing is read.
        if (CommonMB.Config_Map.Contains("CHARTBOOST_ID") && CommonMB.Config_Map.Contains("CHARTBOOST_SIG")) {
            string applicationId = (string)CommonMB.Config_Map["CHARTBOOST_ID"];
            string applicationSignature = (string)CommonMB.Config_Map["CHARTBOOST_SIG"];
        }
    }

	void OnApplicationPause(bool pause)
	{
	}
}
