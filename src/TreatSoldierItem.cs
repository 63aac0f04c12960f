/*
 * Shows one wounded soldier type in a treatment list and lets the player pick how many to treat
 * with a slider and a text box that keep each other in step. InitialTreatData sets the icon, name
 * and wounded count and moves the slider to full. Each accepted change calls
 * RefreshTreaGoldAndDiamond on whichever parent window is set, SoldierDeployWin or ArmyInfoWin.
 */
using UnityEngine;
using GAMECMD;
using GAMEDATA;
using P31;
using EventType = GAMECMD.EventType;

public class TreatSoldierItem : MonoBehaviour
{

    public SoldierDeployWin soldier_win;
    public ArmyInfoWin armyinfo_win;
    public UISprite soldier_icon;
    public UILabel soldier_name;
    public UILabel hurt_num;
    public UISlider treat_slider;
    public UIInput treat_input;

    private int max_hurt_num = 0;
    public HurtArmyUnit now_unit = new HurtArmyUnit();

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="treat_data"></param>
    public void InitialTreatData(HurtArmyUnit treat_data)
    {
        now_unit = treat_data;
        SoldierDescInfo info = U3dCmn.GetSoldierDescFromMb((int)treat_data.nExcelID1, (int)treat_data.nLevel2);
        soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID((int)treat_data.nExcelID1, (int)treat_data.nLevel2);
        soldier_name.text = info.Name;
        hurt_num.text = treat_data.nNum3.ToString();
        max_hurt_num = (int)treat_data.nNum3;
        treat_slider.sliderValue = 1.0f;
    }

    /// <summary>
    /// 滑动条改变事件
    /// </summary>
    void OnSliderChange()
    {
        // The cast truncates toward zero; for example, a slider at 0.5 with 7 wounded gives 3.
        int num = (int)(treat_slider.sliderValue * max_hurt_num);
        treat_input.text = num.ToString();
        RefreshUI();
    }

    /// <summary>
    /// InPut改变事件
    /// </summary>
    void InPutChange()
    {
        // A wounded count of zero is handled like non-numeric input, so the division below never
        // divides by zero.
        if (!U3dCmn.IsNumeric(treat_input.text) || max_hurt_num == 0)
        {
            treat_input.text = "0";
            treat_slider.sliderValue = 0;
        }
        else
        {
            int num = int.Parse(treat_input.text);
            if (num > max_hurt_num) num = max_hurt_num;
            float temp = (float)num / (float)max_hurt_num;
            treat_slider.sliderValue = temp;
            treat_input.text = num.ToString();
            RefreshUI();
        }
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    void RefreshUI()
    {
        if (soldier_win != null)
        {
            soldier_win.RefreshTreaGoldAndDiamond();
        }

        if (armyinfo_win != null)
        {
            armyinfo_win.RefreshTreaGoldAndDiamond();
        }
    }
}
