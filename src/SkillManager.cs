/*
 * Keeps the player's skill list in MySkillMap, keyed by each unit's nExcelID1, and exchanges skill
 * requests and replies with the server. ReqSkill, UpgradeSkill and ResetTech fill command structs
 * and pass them to TcpMsger.SendLogicData. The matching ...Rst methods take the raw reply bytes
 * and read a fixed-size header struct from the start. They then parse the bytes after the header
 * as an array whose length the header gives. Upgrade and reset replies also adjust items and
 * diamonds in other managers and refresh windows by path. Skill 100 is handled specially:
 * AddComWithItem upgrades it, an upgrade of it refreshes extra windows, and a reset keeps it while
 * clearing every other entry.
 */
using System;
using System.Collections;
using UnityEngine;

public class SkillManager : MonoBehaviour
{
	private static SkillManager mInst = null;
	public Hashtable MySkillMap = new Hashtable();
	
	/// <summary>
	/// Returns the SkillManager already in the scene if there is one; otherwise it creates a
	/// GameObject that survives scene loads and carries a new SkillManager. The result is cached in
	/// mInst.
	/// </summary>
	public static SkillManager instance
	{
		get
		{
			if(mInst==null)
			{
				mInst = FindObjectOfType(typeof(SkillManager)) as SkillManager;
				if(mInst==null)
				{
					GameObject go = new GameObject("SkillManager");
					DontDestroyOnLoad(go);
					mInst = go.AddComponent<SkillManager>();
				}
			}
			return mInst;
		}
	}
	
	/// <summary>
	/// The skill list is requested as soon as the component starts. The map is filled only when a
	/// reply reaches ReqSkillRst or UpgradeSkillRst.
	/// </summary>
	void Start()
	{
		ReqSkill();
	}
	
	void Update()
	{
		
	}
	
	public void ReqSkill()
	{
		GAMECMD.CTS_GAMECMD_GET_SKILL_T info;
		info.nCmd1 = 6;
		info.nGameCmd2 = 16001u;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_SKILL_T>(info);
	}
	
	public void ReqSkillRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_GET_SKILL_T response = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_SKILL_T>(buff);
		if(response.nRst1 == 0)
		{
			// buff must hold at least the header. For example, with a 40-byte header and nNum2 =
			// 3, the bytes from offset 40 onward are copied out and parsed as three SkillUnit
			// records.
			int nSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_SKILL_T>();
			int rlen = buff.Length - nSize;
			byte[] recvBuffer = new byte[rlen];
			Array.Copy(buff, nSize, recvBuffer, 0, rlen);
			GAMECMD.SkillUnit[] skill_info_list = DataConvert.ByteToStructArray<GAMECMD.SkillUnit>(recvBuffer,(int)response.nNum2);
			// The map is replaced, not merged. Hashtable.Add throws if the list carries the same
			// nExcelID1 twice.
			MySkillMap.Clear();
			for(int i = 0; i < skill_info_list.Length; i++)
			{
				MySkillMap.Add(skill_info_list[i].nExcelID1,skill_info_list[i]);
			}
		}
	}
	
	public void UpgradeSkill(uint excel_id,byte use_diamond)
	{
		
		GAMECMD.CTS_GAMECMD_UPGRADE_SKILL_T info;
		info.nCmd1 = 6;
		info.nGameCmd2 = 16002u;
		info.nExcelID3 = excel_id;
		info.bUseDiamond4 = use_diamond;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_UPGRADE_SKILL_T>(info);
		LoadingManager.instance.AddLoadingCmd(16002);
	}
	
	public void UpgradeSkillRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_UPGRADE_SKILL_T response = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_UPGRADE_SKILL_T>(buff);
		if(response.nRst1 == 0)
		{
			int nSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_UPGRADE_SKILL_T>();
			int rlen = buff.Length - nSize;
			byte[] recvBuffer = new byte[rlen];
			Array.Copy(buff, nSize, recvBuffer, 0, rlen);
			// Each listed item's count, nNum6 entries after the header, is subtracted through
			// ItemsManager.SubItem.
			GAMECMD.ItemUnit[] item_list = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(recvBuffer,(int)response.nNum6);
			for(int i = 0; i < item_list.Length; i++)
			{
				ItemsManager.instance.SubItem(item_list[i].nExcelID1,item_list[i].nNum2);
			}
			// A known skill has only its level replaced, and the unit is written back under the
			// same key so later GetSkillInfo calls see it. An unknown skill is added as a new unit
			// with just its id and level set.
			if(MySkillMap.Contains(response.nExcelID2))
			{
				GAMECMD.SkillUnit skill_info = (GAMECMD.SkillUnit)MySkillMap[response.nExcelID2];
				skill_info.nLevel2 = response.nLevel3;
				MySkillMap[response.nExcelID2] = skill_info;
			}
			else
			{
				GAMECMD.SkillUnit skill_info = new GAMECMD.SkillUnit();
				skill_info.nExcelID1 = response.nExcelID2;
				skill_info.nLevel2 = response.nLevel3;
				MySkillMap.Add(response.nExcelID2,skill_info);
			}
			// Skill 100 additionally shows prompt 221 and refreshes the item, deploy, arena and
			// use-item windows.
			if( response.nExcelID2 == 100u )
			{
				U3dCmn.ShowPromptWindow(true,U3dCmn.GetWarnErrTipFromMB(221));
			
				U3dCmn.SendMessage("Items/ItemsWin","InitialData",null);
				U3dCmn.SendMessage("March/SoldierDeployWin","InitialData",null);
				U3dCmn.SendMessage("Arena/ArenaWin","InitialData",null);
				U3dCmn.SendMessage("Items/UseItemWin","InitialComData",null);
			}
			U3dCmn.SendMessage("CharInfo/CharInfoWin","InitialData",null);
			NewbieQuestManager.Instance.WhetherCompleteNowQuest();
			NewbieQuestManager.Instance.GuildeCloseWindow();
			
			SoldierManager.instance.UploadArmyShadow();
		}
		else if(response.nRst1 == -1 || response.nRst1 == -3)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(222));
		
		}
		else if(response.nRst1 == -21)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(223));
		}
	}
	
	public void ResetTech()
	{
		GAMECMD.CTS_GAMECMD_RESET_SKILL_T info;
		info.nCmd1 = 6;
		info.nGameCmd2 = 16003u;
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_RESET_SKILL_T>(info);
		LoadingManager.instance.AddLoadingCmd(16003);
	}
	
	public void ResetTechRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_RESET_SKILL_T response = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_RESET_SKILL_T>(buff);
		if(response.nRst1 == 0)
		{
			int nSize = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_RESET_SKILL_T>();
			int rlen = buff.Length - nSize;
			byte[] recvBuffer = new byte[rlen];
			Array.Copy(buff, nSize, recvBuffer, 0, rlen);
			// Items listed after the header are added back through ItemsManager.AddItem, and
			// nDiamond2 is deducted from the player's diamonds.
			GAMECMD.ItemUnit[] item_list = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(recvBuffer,response.nNum3);
			for(int i = 0,j = item_list.Length ; i < j; i++)
			{
				ItemsManager.instance.AddItem(item_list[i].nExcelID1,item_list[i].nNum2);
			}
			PlayerInfoManager.instance.SubDiamonds(response.nDiamond2);
			ClearSkill();
						
			U3dCmn.SendMessage("CharInfo/CharInfoWin","InitialData",null);
			
			SoldierManager.instance.UploadArmyShadow();
		}
		else if(response.nRst1 == -10)
		{
			U3dCmn.ShowRechargePromptWindow();
		}
	}
	
	/// <summary>
	/// When the id is absent, a freshly constructed unit is returned, so callers always get a
	/// value.
	/// </summary>
	public GAMECMD.SkillUnit GetSkillInfo(uint excel_id)
	{
		GAMECMD.SkillUnit skill;
		skill = new GAMECMD.SkillUnit();
		if(MySkillMap.Contains(excel_id))
		{
			skill = (GAMECMD.SkillUnit)MySkillMap[excel_id];
		}
		return skill;	
	}
	
	public void OpenAddComWin()
	{
		GameObject go = UseItemWin.OpenWindow();
		if( go != null )
		{
			go.GetComponent<UseItemWin>().InitialComData();
		}
	}
	
	public void AddComWithItem(byte buy_use)
	{
		UpgradeSkill(100u,buy_use);
	}
	
	/// <summary>
	/// Keeps only skill 100 across a clear. Its entry is read first, the map is emptied, and the
	/// entry is re-added only if its nExcelID1 is above zero.
	/// </summary>
	public void ClearSkill()
	{
		uint excel_id = 100u;
		GAMECMD.SkillUnit tech = GetSkillInfo(excel_id);
		MySkillMap.Clear();
		if(tech.nExcelID1 > 0)
		{
			MySkillMap.Add(tech.nExcelID1,tech);
		}
	}
}
