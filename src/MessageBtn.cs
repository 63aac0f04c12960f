using UnityEngine;

/// <summary>
/// Holds a MessageManager reference assigned in the inspector and has no behaviour of its own.
/// </summary>
public class MessageBtn : MonoBehaviour
{
	
	public MessageManager messagemanager; 
	// Use this for initialization
	void Start () {
		
	}
	
	void OnEnable(){
	
	}
}
