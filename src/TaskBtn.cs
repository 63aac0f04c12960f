/*
 * Holds a public TaskManager reference and does nothing when enabled.
 */
using UnityEngine;

public class TaskBtn : MonoBehaviour 
{
	public TaskManager taskmanager;
	
	void OnEnable()
	{
	}
}
