/*
 * Shows a text bar whose label sits inside a draggable panel. ShowBar puts the bar at x 0 with new
 * text and activates it, and HideBar moves it to x -1000, deactivates it and clears start_anim.
 * InitialText swaps the text and resets the panel, and the Scroll coroutine nudges the label left
 * one unit every half second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuideQuestBar : MonoBehaviour
{
	public UIDraggablePanel content_panel;
	public UILabel content_label;

	float begin_pos = 200;
	float initial_pos = 120;
	float end_pos;
	float speed = -1;
	bool start_anim;

	//# OBJECT METHODS #########################################################

	// 유니티 이벤트
	void Awake()
	{
		// Speed starts at -1; the editor and the Windows player get half of that.
		if (Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
			speed = -0.5f;
		}
	}
	void Start()
	{
	}
	void Update()
	{
	}

	//# CUSTOM METHODS #########################################################

	public void InitialText(string text)
	{
		content_label.text = text;
		// The panel is reset after the text changes so that new content is shown from its start
		// position.
		content_panel.ResetPosition();
	}

	public void ShowBar(string text)
	{
		transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
		content_label.text = text;
		gameObject.SetActive(true);
	}

	public void HideBar()
	{
		transform.localPosition = new Vector3(-1000, transform.localPosition.y, transform.localPosition.z);
		gameObject.SetActive(false);
		start_anim = false;
	}

	IEnumerator Scroll()
	{
		while (true) {
			content_label.transform.localPosition = content_label.transform.localPosition + new Vector3(-1f, 0f, 0f);
			// Once the label passes end_pos, its x is pushed right by begin_pos so the text comes
			// round again.
			if (content_label.transform.localPosition.x < end_pos) {
				content_label.transform.localPosition = content_label.transform.localPosition + new Vector3(begin_pos, content_label.transform.localPosition.y, content_label.transform.localPosition.z);
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
}
