using UnityEngine;

/// <summary>
/// Every lifecycle method here is empty.
/// </summary>
public class AircraftCarrierManager : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
