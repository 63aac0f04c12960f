/*
 * Shows the levels of one VP stage as a grid. OpenWindow places the prefab at a depth from
 * CommonData.GetDepth, which DismissPanel gives back, and both also step the newbie guide.
 * InitialData then builds one VPLevelTemplate per level. After that, RefreshStarData spreads the
 * star records over the levels, totals the stars and may raise VPManager's max stage.
 */
using UnityEngine;

public class VPStageWin : MonoBehaviour
{
	/// <summary>
	/// Static, so the current stage is shared by every instance and outlives the window.
	/// </summary>
	public static uint now_stage = 1;
	
	private VPLevelTemplate[] level_slots;
	private Vector3[]		  level_pos_array;
	public int now_level = 1;
	public GameObject level_template;
	public GameObject level_obj;
	public UILabel stage_name_label;
	public UILabel stage_desc_label;
	public UILabel diamond_label;
	public UILabel total_star_label;
	public UILabel try_num_label;
	
	private GAMECMD.VictorPathLevelStar[] 	vp_star_array;
	void Awake()
	{
		if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			this.transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			this.transform.localScale = CommonData.ipadscale;
		}
	}
	// Use this for initialization
	void Start () 
	{
		
	}
	
	public static GameObject OpenWindow()
	{
		GameObject win = U3dCmn.GetObjFromPrefab("VP/VPStageWin");
		if(win != null)
		{
			win.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}
		NewbieQuestManager.Instance.GuideVPSelectLevel();
		return win;
	}
	
	#region 初始关卡的数据
	public void InitialData(uint stage,GAMECMD.VictorPathLevelStar[] level_array)
	{
		now_stage = stage;
		// Must come before RefreshStarData, which indexes the slots created here.
		this.CreateVPLevel();
		
		this.stage_name_label.text = U3dCmn.GetVPInfoByID(now_stage,1).Name;
		this.vp_star_array = level_array;
		this.diamond_label.text = CommonData.player_online_info.Diamond.ToString();
		this.RefreshStarData();
	}
	#endregion
	void DismissPanel()
	{
		CommonData.SubDepth(this.transform.localPosition.z);
		GameObject.Destroy(this.gameObject);
		NewbieQuestManager.Instance.HideUIPromptArrow();
		NewbieQuestManager.Instance.GuideCloseVPScene();
	}
	/// <summary>
	/// Six per row, 70 units apart, starting at (-180, 35): level index 7 lands at row 1, column 1,
	/// which is (-110, -35).
	/// </summary>
	void CreateVPLevel()
	{
		if(level_template != null)
		{
			uint total = VPManager.LEVEL_MAX;
			level_pos_array		= new Vector3[total];
			for(int j =0;j<total;j++)
			{
				//横向判断是多个坐标生成位置
				int temp_y = j / 6;
				int temp_x = j % 6;
				level_pos_array[j] = new Vector3(-180 + temp_x*70,35 - temp_y*70 , 0);

			}
			U3dCmn.DeleteChildObj(level_obj);
			this.level_slots = new VPLevelTemplate[VPManager.LEVEL_MAX];
			for(int i = 0;i<VPManager.LEVEL_MAX;i++)
			{
				GameObject obj = NGUITools.AddChild(level_obj,level_template);
				obj.transform.localPosition = level_pos_array[i];
				VPLevelTemplate level_item = obj.GetComponent<VPLevelTemplate>();
				level_item.stage_win = this;
				level_item.InitialData(now_stage,i);
				this.level_slots[i] = level_item;
			}
		}
	}
	
	//刷新星星数据
	public void RefreshStarData()
	{
		// nLevel1 is 1-based and fills slot nLevel1-1. The slot after the highest recorded level
		// then gets a zero-star record, so with no records slot 0 gets one. When the top level is
		// recorded on the current max stage and that stage is below STAGE_MAX, max_stage rises and
		// VPLaunchWin reloads.
		uint maxlevel = 0;
		uint total_star = 0;
		for(int i =0,j=vp_star_array.Length;i<j;i++)
		{
			if(vp_star_array[i].nLevel1 > maxlevel)
			{
				maxlevel = vp_star_array[i].nLevel1;
			}
			level_slots[vp_star_array[i].nLevel1-1].InitialStarData(vp_star_array[i]);
			total_star += vp_star_array[i].nStar2;
		}
		if(maxlevel < VPManager.LEVEL_MAX)
		{
			GAMECMD.VictorPathLevelStar temp = new GAMECMD.VictorPathLevelStar();
			temp.nLevel1 = maxlevel;
			temp.nStar2 = 0;
			level_slots[maxlevel].InitialStarData(temp);
		}
		
		if(maxlevel == VPManager.LEVEL_MAX && now_stage == VPManager.Instance.max_stage
		  && VPManager.Instance.max_stage < VPManager.STAGE_MAX)
		{
			VPManager.Instance.max_stage ++;
			U3dCmn.SendMessage("VP/VPLaunchWin","InitialData",null);
		}
		
		// Three stars per level.
		uint full_star = VPManager.LEVEL_MAX * 3;
		this.total_star_label.text = total_star + "/" + full_star;
		
		if(VPManager.Instance.try_num > 0)
		{
			this.try_num_label.text = VPManager.Instance.try_num.ToString();
		}
		else
		{
			this.try_num_label.text = "[FF0000]" + VPManager.Instance.try_num + "[-]";
		}
	}
	public void OpenVPDeployWin(int level)
	{
		// StartBattleRst is registered as the deploy window's start callback and clears itself
		// when invoked; now_level records the chosen level.
		GameObject deploy_win = SoldierDeployWin.OpenWindow();  
		if(deploy_win != null)
		{
			SoldierDeployWin win = deploy_win.GetComponent<SoldierDeployWin>();
			win.InitialVPData(now_stage,(uint)level,100);
		}
		SoldierDeployWin.StartBattleCallBack = StartBattleRst;
		now_level = level;
	}
	public void StartBattleRst()
	{
		SoldierDeployWin.StartBattleCallBack = null;
	}
	public void ResetTryNum()
	{
		VPManager.Instance.OpenResetTryNumWin();
	}
}
