/*
 * Shows one friend row in the ocean trade list and, when the row is chosen, requests that friend's
 * ship data and highlights the row.
 */
using UnityEngine;
using GAMECMD;
using CMNCMD;

public class FriendPortItem : MonoBehaviour {
	//港口窗口
	public OceanTradeWin port_win;
	//玩家名字
	public UILabel name_label;
	//港口可以淋水
	public GameObject water_icon;
	//港口背景
	public UISprite bg;
	//当前物体数据
	private FriendUnit now_unit;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitialData(FriendUnit friend_data)
	{
		now_unit = friend_data;

		name_label.text = DataConvert.BytesToStr(friend_data.szName3);
		if(friend_data.bCanWater6 == 1)
		{
			water_icon.SetActive(true);
		}
		else
		{
			water_icon.SetActive(false);
		}

		UnSelect();
	}
		
	public void OpenTreeWin()
	{
		FriendManager.instance.ReqOtherTreeData(now_unit.nAccountID1);
		port_win.ResetShippingFriendItem();
		// Every row in port_win is dimmed first, so only this row ends fully opaque.
		Select();
	}

	public void Select()
	{
		bg.color = new Color(1,1,1,1);
	}

	public void UnSelect()
	{
		// Selection is shown only through background alpha: 1 when selected, 0.3 otherwise.
		bg.color = new Color(1,1,1,0.3f);
	}
}
