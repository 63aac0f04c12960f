/*
 * Shop window that switches between a grid of LimitShopItem cells and one LimitItemDetailPanel,
 * driven by show_item_detail. InitialData rebuilds whichever view is active from
 * LimitShopManager's list. The manager calls it on each data reply, and the item and detail
 * classes call it through RevealItemDetailPanel and CloseItemDetailPanel. A looping coroutine
 * sweeps two light objects across the window.
 */
using System.Collections;
using System.Collections.Generic;
using GAMECMD;
using UnityEngine;

public class LimitShopWin : MonoBehaviour {
	public GameObject shop_obj;
	public UIGrid shop_grid;
	public UIDraggablePanel shop_panel;
	public GameObject shop_item;
	public UILabel limit_shop_desc;
	public GameObject sold_out_icon;
	public GameObject item_detail_panel;
	public static int item_num_max = 5;
	/// <summary>
	/// Selects which view InitialData builds; it is changed only by Awake and the reveal and close
	/// methods.
	/// </summary>
	public bool show_item_detail;
	/// <summary>
	/// Snapshot used only for its ExcelID, so the detail view can look the entry up again in
	/// refreshed data.
	/// </summary>
	private TimedStoreUnit select_item_data;
	public GameObject light1;
	public GameObject light2;
	
	void Awake(){
		if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE){
			transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPAD){
			transform.localScale = CommonData.ipadscale;
		}
		show_item_detail = false;
	}

	// Use this for initialization
	void Start () {
		StartCoroutine("PlayLightAnim");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static GameObject OpenWindow(){
		GameObject obj = U3dCmn.GetObjFromPrefab("LimitShop/LimitShopWin");
		if(obj != null){
			obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
		
		return obj;
	}
	
	/// <summary>
	/// Gives the z-depth taken in OpenWindow back to CommonData before destroying the window.
	/// </summary>
	void DismissPanel(){
		CommonData.SubDepth(transform.localPosition.z);
		GameObject.Destroy(this.gameObject);
		StopCoroutine("PlayLightAnim");
	}
	
	public void InitialData(bool reset){
		if(!show_item_detail){
			item_detail_panel.GetComponent<UITweener>().Reset();
			item_detail_panel.gameObject.SetActive(false);
			
			shop_obj.gameObject.SetActive(true);
			// Deletes and recreates every cell, so cells always reflect the latest list and no
			// stale entries remain.
			U3dCmn.DeleteChildObj(shop_grid.gameObject);
			for(int i = 0; i < LimitShopManager.Instance.item_list.Count; i++){
				GameObject shop_item_obj = NGUITools.AddChild(shop_grid.gameObject, shop_item);
				// Zero-padded names such as item00 and item01 keep name order equal to list order
				// for up to 100 entries.
				shop_item_obj.name = string.Format("item{0:D2}", i);
				shop_item_obj.GetComponent<LimitShopItem>().InitialData(LimitShopManager.Instance.item_list[i]);
			}
			shop_grid.Reposition();
			// Only the first open resets the scroll; refreshes keep the player's position.
			if(reset){
				shop_panel.ResetPosition();
			}
			limit_shop_desc.text = U3dCmn.GetWarnErrTipFromMB(324);
			if(LimitShopManager.Instance.item_list.Count == 0){
				sold_out_icon.SetActive(true);
			}
			else{
				sold_out_icon.SetActive(false);
			}
		}
		else{
			shop_obj.gameObject.SetActive(false);
			item_detail_panel.gameObject.SetActive(true);
			item_detail_panel.GetComponent<UITweener>().Play(true);
			// Fetches the current unit by ID instead of showing the stored snapshot; if the entry
			// has left the list, the grid is shown instead.
			TimedStoreUnit temp_data = LimitShopManager.Instance.GetShopItem(select_item_data.nExcelID2);
			if(temp_data.nExcelID2 == 0){
				CloseItemDetailPanel();
				return;
			}
			item_detail_panel.GetComponent<LimitItemDetailPanel>().InitialData(temp_data);
		}
	}
	
	public void RevealItemDetailPanel(TimedStoreUnit item_data){
		select_item_data = item_data;
		show_item_detail = true;
		InitialData(false);
	}
	
	public void CloseItemDetailPanel(){
		show_item_detail = false;
		InitialData(false);
	}
	
	public void OpenHelpWin(){
		SettingWin.OpenHelpLimitShop = true;
		SettingWin.OpenWindow();
	}
	
	/// <summary>
	/// One cycle lasts 3.4 s of waits. Light1 sweeps at 0.5 s and light2 at 0.6 s, each over 0.8 s.
	/// </summary>
	IEnumerator PlayLightAnim(){
		while(true){
			yield return new WaitForSeconds(0.5f);
			MoveLightAnim(light1);
			yield return new WaitForSeconds(0.1f);
			MoveLightAnim(light2);
			yield return new WaitForSeconds(2.8f);
		}
	}
	
	public void MoveLightAnim(GameObject obj){
		// Sweeps from x = -470 to x = 470 at the object's current height.
		Vector3 end_pos = new Vector3(470, obj.transform.localPosition.y, 0);
		TweenPosition tween = TweenPosition.Begin(obj.gameObject, 0.8f, end_pos);
		tween.from = new Vector3(-470, obj.transform.localPosition.y, 0);
		if(tween != null){
			tween.style = UITweener.Style.Once;
			tween.method = UITweener.Method.Linear;
			tween.Play(true);
		}
	}
	
	/// <summary>
	/// Writes the same "id*id*" key that LimitShopManager.CheckShopChange compares against.
	/// </summary>
	public void SaveCurrentGoods(){
		string current_goods = string.Empty;
		for(int i = 0, j = LimitShopManager.Instance.item_list.Count; i < j; i++){
			current_goods += LimitShopManager.Instance.item_list[i].nExcelID2;
			current_goods += "*";
		}
		PlayerPrefs.SetString("LIMITSHOP", current_goods);
	}
}
