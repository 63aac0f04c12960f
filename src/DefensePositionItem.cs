/*
 * Shows one defense slot's deployed soldier and switches its button between opening the panel's
 * soldier picker and clearing the slot. InitialData stores the slot index and reads
 * DefenseManager's shared select_soldier_map. If the slot has an entry, it shows the soldier's
 * icon, name and count and wires the click to UnSelectSoldier; otherwise it clears those fields
 * and wires the click to SelectSoldier.
 */
using UnityEngine;
using CMNCMD;
using GAMECMD;

public class DefensePositionItem : MonoBehaviour
{
    public CityDefensePanel deploy_panel;                  // 中心部署面板, 在inspector中赋值
    public UISprite soldier_icon;                          // 士兵小图标, 在inspector中赋值
    public UISprite clear_icon;                            // 移除士兵的按钮UI, 在inspector中赋值
    public UILabel soldier_name;                           // 士兵名称, 在inspector中赋值
    public UILabel soldier_num;                            // 士兵数量, 在inspector中赋值
    public GameObject icon_btn;                            // 士兵小图标对应的按钮, 在inspector中赋值
    /// <summary>
    /// Set only in InitialData, and read by both click handlers, so InitialData must run before any
    /// click.
    /// </summary>
    private int now_pos;                                   // 当前DefensePositon代表的站位

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 刷新对应站位的数据
    /// </summary>
    public void InitialData(int position)
    {
        now_pos = position;

        // 当前position上有士兵
        if (DefenseManager.Instance.select_soldier_map.Contains(position))
        {
            // The map's value is cast to ArmyUnit, so every entry stored under a slot must be one.
            ArmyUnit unit = (ArmyUnit)DefenseManager.Instance.select_soldier_map[position];

            // 刷新数据
            soldier_icon.gameObject.SetActive(true);
            soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID((int)unit.nExcelID1, (int)unit.nLevel2);
            soldier_name.text = U3dCmn.GetSoldierInfoFromMb((int)unit.nExcelID1, (int)unit.nLevel2).Name;
            soldier_num.text = unit.nNum3.ToString();
            clear_icon.gameObject.SetActive(true);

            // 设置button点击对应触发的处理逻辑
            UIEventListener.Get(icon_btn).onClick = UnSelectSoldier;
        }
        else // 当前position没有军队
        {
            // 清空数据
            soldier_icon.gameObject.SetActive(false);
            clear_icon.gameObject.SetActive(false);
            soldier_name.text = string.Empty;
            soldier_num.text = string.Empty;

            // 设置button点击对应触发的处理逻辑
            UIEventListener.Get(icon_btn).onClick = SelectSoldier;
        }
    }

    /// <summary>
    /// 选择出战的士兵
    /// </summary>
    public void SelectSoldier(GameObject obj)
    {
        deploy_panel.OpenSelectSoldierWin(now_pos);
    }

    /// <summary>
    /// 移除已经派遣出战的士兵
    /// </summary>
    public void UnSelectSoldier(GameObject obj)
    {
        soldier_icon.gameObject.SetActive(false);
        clear_icon.gameObject.SetActive(false);
        soldier_name.text = string.Empty;
        soldier_num.text = string.Empty;
        UIEventListener.Get(icon_btn).onClick = SelectSoldier;

        // The map entry is removed before the panel is told, so the shared map no longer holds
        // this slot when the panel handles the removal.
        DefenseManager.Instance.select_soldier_map.Remove(now_pos);

        deploy_panel.UnSelectSoldier(now_pos);
    }
}
