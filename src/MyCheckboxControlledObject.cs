/*
 * Mirrors a checkbox's state onto target and, once running, messages EventReceiver when the final
 * state is on.
 */
using UnityEngine;

public class MyCheckboxControlledObject : MonoBehaviour
{
	public GameObject target;
	public bool inverse = false;

	public GameObject EventReceiver;
	public string FunctionName;
	public bool isStart = false;

	private void OnActivate (bool isActive)
	{
		if (target != null) NGUITools.SetActive(target, inverse ? !isActive : isActive);

		bool isActiveFinal = inverse ? !isActive : isActive;

		if (EventReceiver != null && isStart && !string.IsNullOrEmpty(FunctionName) && isActiveFinal)
		{
			EventReceiver.SendMessage(FunctionName);
		}
	}
	
	void Update()
	{
		// Set on the first frame, so OnActivate calls during startup skip the message.
		isStart = true;
	}
}
