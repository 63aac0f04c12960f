/*
 * Shows one reward icon with an "x" count label, either for an item record or for a gem amount. It
 * keeps the item record so that a press can open an item info window.
 */
using GAMECMD;
using SCENECMD;
using UnityEngine;
public class LoginRewardItem : MonoBehaviour
{
	public UISprite item_icon;

	public UILabel item_num;

	private string login_day_str;

	private LoginReward now_item_data;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void InitialData(LoginReward data)
	{
		this.now_item_data = data;
		this.item_icon.spriteName = U3dCmn.GetItemInfo(data.ExcelId).IconName;
		this.item_num.text = "x" + data.Num;
	}

	public void InitialGemData(uint gem)
	{
		// Clearing the record leaves ExcelId at zero, so a gem icon never opens an info window.
		this.now_item_data = default(LoginReward);
		this.item_icon.spriteName = U3dCmn.GetDiamondIconName();
		this.item_num.text = "x" + gem;
	}

	public void OpenItenInfoWin()
	{
		// An ExcelId of zero means there is no item to describe, as set by InitialGemData.
		if (this.now_item_data.ExcelId > 0u)
		{
			GameObject gameObject = ItemInfoWin.OpenWindow();
			if (gameObject != null)
			{
				gameObject.GetComponent<ItemInfoWin>().InitialData(this.now_item_data.ExcelId);
			}
		}
	}
}
