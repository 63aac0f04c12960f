/*
 * Shows a battle report window. One of the Initial methods fills it from a mail, from a mail
 * forwarded through chat, or from raw combat data, and stores the combat data that every later
 * button handler reads. Each Initial method sets the win or loss icon, then calls ShowReward to
 * lay out loot icons and ShowLossDetail to title both sides and list their troop losses through
 * GetLossStr. GetLossStr leaves the public offset field at the height of the list it built, so
 * ShowLossDetail must build the attacker list before it places the defender block. The buttons
 * replay the battle, open troop deployment or a mail to the opponent, jump to the world map, or
 * forward the stored mail to chat.
 */
using UnityEngine;
using System.Collections;
using CommandData;

using GAMECMD;

public class BattleLogWin : MonoBehaviour {

	public UILabel battle_title;
	public GameObject award_item;	//奖励物品
	public GameObject award_obj;	//物品aler
	public UILabel attack_loss_title;
	public GameObject attack_loss_troop_obj;
	public UILabel defense_loss_title;
	public GameObject defense_obj;
	public GameObject defense_loss_troop_obj;
	public GameObject loss_troop_item;
	public UIImageButton watch_btn;
	public UIImageButton mail_btn;
	public UIImageButton attack_btn;
	public UIImageButton forward_btn;
	public UISprite result_icon;
	public GameObject popup_obj;
	/// <summary>
	/// Set only by InitialByMail. When true, the result comes from nCombatResult, ShowReward skips
	/// its viewer-based filtering, coordinates are left out of both titles, and WatchBattle uses
	/// the chat replay.
	/// </summary>
	public bool is_chat = false;
	/// <summary>
	/// Written by GetLossStr as -16 minus 19 for each row, so three rows give -73, and read by
	/// ShowLossDetail as the y position of the defender block.
	/// </summary>
	public int offset = 0;
	
	/// <summary>
	/// Set by every Initial method. AttackTarget may rewrite its nCombatType before passing it on.
	/// </summary>
	private CombatData now_combat_data;
	/// <summary>
	/// Only InitialByMail sets this, and both forward handlers serialize it.
	/// </summary>
	private MailUnit now_mail_unit;
	/// <summary>
	/// True means the next PopForwardMenu call shows the popup. PopForwardMenu and both forward
	/// handlers flip it.
	/// </summary>
	private bool pop = true;

	/// <summary>
	/// Running dead and hurt totals for one troop id and level in GetLossStr's table. Because it is
	/// a struct, it is copied out, changed and written back.
	/// </summary>
	private struct LossData {
		public uint dead_num;
		public uint hurt_num;
	}
	
	// Use this for initialization
	private void Awake () {
		//物体缩放
		if( U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE ){
			// Any other device type keeps the scale of the prefab.
			transform.localScale = CommonData.iphonescale;
		}else if( U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD ){
			transform.localScale = CommonData.ipadscale;
		}

		// Starts hidden to match pop = true, so the first PopForwardMenu call shows the popup.
		popup_obj.SetActive(false);
	}
	
	private void Start () {
	
	}

	// Update is called once per frame
	private void Update () {
	
	}
	
	/// <summary>
	/// 打开窗口
	/// </summary>
	public static GameObject OpenWindow() {
		// Places the new window at the z from CommonData.GetDepth. DismissPanel passes that same z
		// back to SubDepth when the window closes.
		GameObject obj = U3dCmn.GetObjFromPrefab("Battle/BattleLogWin");
		if(obj != null){
			obj.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}
		return obj;
	}
	
	/// <summary>
	/// 关闭面板
	/// </summary>
	private void DismissPanel() {
		CommonData.SubDepth(transform.localPosition.z);
		Destroy( this.gameObject );
	}
	
	public void InitialByMail( MailUnit mail_unit , bool chat_log ) {
		is_chat = chat_log;
		now_mail_unit = mail_unit;

		// The chat branch below replaces this mail title.
		battle_title.text = DataConvert.BytesToStr(mail_unit.szTitle12);
		// All later steps and buttons read the combat data parsed from the mail's extra data.
		now_combat_data = BattleManager.Instance.CombatDataConvert( mail_unit.szExtData16 );	//战斗log转换
		if( is_chat ) {	//如果是来自聊天框
			// The chat title is a formatted tip chosen by the result: 304 or 424 when
			// nCombatResult is 1, and 305 or 425 otherwise. Types 4, 6, 7 and 8 use szObjName in
			// place of the defender name.
			if( now_combat_data.nCombatResult == 1 ) {
				if( now_combat_data.nCombatType == 4 ) {
					battle_title.text = string.Format( U3dCmn.GetWarnErrTipFromMB (304), now_combat_data.AttackerName , now_combat_data.szObjName, now_combat_data.AttackerName );
				} else if( now_combat_data.nCombatType == 6 || now_combat_data.nCombatType == 7
				          || now_combat_data.nCombatType == 8 ) {
					battle_title.text = string.Format( U3dCmn.GetWarnErrTipFromMB(424), now_combat_data.AttackerName , now_combat_data.szObjName, now_combat_data.AttackerName );
				} else {
					battle_title.text = string.Format( U3dCmn.GetWarnErrTipFromMB (304), now_combat_data.AttackerName , now_combat_data.DefenderName, now_combat_data.AttackerName );
				}
			} else {
				if( now_combat_data.nCombatType == 4 ) {
					battle_title.text = string.Format( U3dCmn.GetWarnErrTipFromMB(305), now_combat_data.AttackerName , now_combat_data.szObjName, now_combat_data.AttackerName );
				} else if( now_combat_data.nCombatType == 6 || now_combat_data.nCombatType == 7
				          || now_combat_data.nCombatType == 8 ) {
					battle_title.text = string.Format( U3dCmn.GetWarnErrTipFromMB(425), now_combat_data.AttackerName , now_combat_data.szObjName, now_combat_data.AttackerName );
				} else {
					battle_title.text = string.Format( U3dCmn.GetWarnErrTipFromMB(305), now_combat_data.AttackerName , now_combat_data.DefenderName, now_combat_data.AttackerName );
				}
			}
		} else {	//如果是来自战报
			if( now_combat_data.nCombatType == 4 ) {
				battle_title.text = DataConvert.BytesToStr( mail_unit.szTitle12 );
			} else {
				battle_title.text = DataConvert.BytesToStr( mail_unit.szTitle12 );
			}
		}

		//如果是聊天界面的攻打战报，则通过战斗log的发起者id来判断是否胜利
		bool battle_rst = true;
		// Chat reports judge the result from nCombatResult alone. Mail reports ask CheckBattleRst
		// instead.
		if( is_chat ) {
			battle_rst = now_combat_data.nCombatResult == 1;
		} else {
			battle_rst = BattleManager.Instance.CheckBattleRst( now_combat_data );
		}
		if( battle_rst ) {	//打开胜利界面
			result_icon.spriteName = "win_icon";
		} else {	//打开失败界面
			result_icon.spriteName = "loss_icon";
		}
		ShowReward( now_combat_data.LootArray , battle_rst );
		ShowLossDetail( now_combat_data );
		//判断对方是不是NPC
		if( now_combat_data.DefenderAccountID == 0 ) {
			// Disabling the collider stops clicks, and the sprite swap only shows the grey state.
			mail_btn.GetComponent<Collider>().enabled = false;
			mail_btn.target.spriteName = "write_mail_btn_black";
		}
		//判断类型，禁用进攻按钮
		if( now_combat_data.nCombatType == 121 ) {
			// ShowLossDetail also leaves out coordinates for type 121.
			attack_btn.GetComponent<Collider>().enabled = false;
			attack_btn.target.spriteName = "attack_btn_black";
		}
	}
	
	//来自聊天界面，禁用 进攻，转发，写信按钮
	public void InitialByChatData( MailUnit mail_unit ) {
		//如果来自聊天，则和战报界面按钮灰色不可用。
		attack_btn.GetComponent<Collider>().enabled = false;
		// InitialByMail only disables buttons and never enables them, so these greyed buttons stay
		// disabled after the call below.
		attack_btn.target.spriteName = "attack_btn_black";
		forward_btn.GetComponent<Collider>().enabled = false;
		forward_btn.target.spriteName = "forward_btn_black";
		mail_btn.GetComponent<Collider>().enabled = false;
		mail_btn.target.spriteName = "write_mail_btn_black";
		//初始化数据
		InitialByMail( mail_unit, true );
	}
	
	
	/// <summary>
	/// Opened straight from combat data with no mail, so now_mail_unit stays unset and the forward
	/// button is disabled, as it has nothing to send.
	/// </summary>
	public void InitialByCombatData( CombatData combat_data ) {
		battle_title.text = string.Empty;
		now_combat_data = combat_data;
		// is_chat is not set here and keeps its earlier value, false by default, so ShowReward
		// still filters by the viewer.
		bool battle_rst = BattleManager.Instance.CheckBattleRst( now_combat_data );
		if( battle_rst ) {	//打开胜利界面
			result_icon.spriteName = "win_icon";
		} else {	//打开失败界面
			result_icon.spriteName = "loss_icon";
		}
		ShowReward( now_combat_data.LootArray , battle_rst );
		ShowLossDetail( now_combat_data );
		//判断对方是不是NPC
		if( now_combat_data.DefenderAccountID == 0 ) {
			mail_btn.GetComponent<Collider>().enabled = false;
			mail_btn.target.spriteName = "write_mail_btn_black";
		}
		// The attack button is hidden here, not greyed.
		attack_btn.gameObject.SetActive( false );
		forward_btn.GetComponent<Collider>().enabled = false;
		forward_btn.target.spriteName = "forward_btn_black";
	}

	//添加战报攻击城市胜利文字
	public void InitialCombatData( CombatData combat_data, string title ) {
		battle_title.text = title ;
		now_combat_data = combat_data;
		// Uses CheckAttakerBattleRst, where the other Initial methods use CheckBattleRst.
		bool battle_rst = BattleManager.Instance.CheckAttakerBattleRst( now_combat_data );
		if( battle_rst ) {	//打开胜利界面
			result_icon.spriteName = "win_icon";
		} else {	//打开失败界面
			result_icon.spriteName = "loss_icon";
		}
		ShowReward( now_combat_data.LootArray , battle_rst );
		ShowLossDetail( now_combat_data );

		mail_btn.gameObject.SetActive( false );
		forward_btn.gameObject.SetActive( false );
		attack_btn.gameObject.SetActive( false );

		// Moves the watch button to x = 0 and keeps its y and z, since the other three buttons are
		// hidden.
		watch_btn.transform.localPosition = new Vector3(0, watch_btn.transform.localPosition.y, watch_btn.transform.localPosition.z);
	}
	
	/// <summary>
	/// 显示奖励部分
	/// </summary>
	private void ShowReward( LootUnit[] loot_data , bool win ) {
		// Counts only the items actually shown, so skipped loot leaves no gap. The n-th shown item
		// sits at x = 40 * (n + 1): 40, 80, 120 and so on.
		int offset_num = 0;
		for( int i = 0, max = loot_data.Length; i < max; i ++ ) {
			//如果是占领和救援 && 自己攻打自己
			if( !is_chat ){
				// For mail reports of types 4, 5, 7, 8, 11 and 109, kinds 9 and 7 are hidden when
				// szObjName equals the viewer's name. Kinds 1 to 4 are hidden when the viewer is
				// the defender but szObjName names someone else.
				if( now_combat_data.nCombatType == 4 || now_combat_data.nCombatType == 7
				   || now_combat_data.nCombatType == 5 || now_combat_data.nCombatType == 8 || now_combat_data.nCombatType == 11 
				   || now_combat_data.nCombatType == 109) {
					if( now_combat_data.szObjName == CommonData.player_online_info.CharName
					   && ( loot_data[i].nType1 == 9 || loot_data[i].nType1 == 7 ) ) {
						continue;
					}
					if( now_combat_data.DefenderAccountID == CommonData.player_online_info.AccountID && now_combat_data.szObjName != CommonData.player_online_info.CharName
					   && ( loot_data[i].nType1 == 1 
					    || loot_data[i].nType1 == 2 
					    || loot_data[i].nType1 == 3
					    || loot_data[i].nType1 == 4)) {
						continue;
					}
				}
			}
			//隐藏失败界面掉落的兵书
			if( !win && loot_data[i].nType1 == 7 ) {
				continue;
			}
			//用来判断战功值是不是被加了一倍
			if( loot_data[i].nType1 == 9 ){
				if( loot_data[i].nNum3 == 0 ){
					continue;
				}
				if( is_chat ){
					if( loot_data[i].nExtData2 != 1 ){
						continue;
					}
				} else {
					if( now_combat_data.AttackerAccountID == CommonData.player_online_info.AccountID && loot_data[i].nExtData2 != 1 ){
						continue;
					}
					
					if( now_combat_data.DefenderAccountID == CommonData.player_online_info.AccountID && loot_data[i].nExtData2 != 2 ){
						continue;
					}
					
					if( now_combat_data.szObjName == CommonData.player_online_info.CharName 
					   && loot_data[i].nExtData2 != 2 ){
						continue;
					}
				}
			}
			//用来判断荣誉值是不是被加了一倍
			if( loot_data[i].nType1 == 10 ){
				if( loot_data[i].nNum3 == 0 ){
					continue;
				}
				if( is_chat ){
					if( loot_data[i].nExtData2 != 1 ){
						continue;
					}
				} else {
					if( now_combat_data.AttackerAccountID == CommonData.player_online_info.AccountID && loot_data[i].nExtData2 != 1 ){
						continue;
					}
					
					if( now_combat_data.DefenderAccountID == CommonData.player_online_info.AccountID && loot_data[i].nExtData2 != 2 ){
						continue;
					}
					
					if( now_combat_data.szObjName == CommonData.player_online_info.CharName 
					   && loot_data[i].nExtData2 != 2 ){
						continue;
					}
				}
			}

			// The two-digit format gives item00, item01 and so on.
			string award_name = string.Format("item{0:D2}", offset_num);
			GameObject obj = NGUITools.AddChild( award_obj, award_item );
			obj.name = award_name;
			obj.transform.localPosition = new Vector3(40 * ( offset_num + 1 ),0,0);
			UISprite award_icon = obj.GetComponentInChildren<UISprite>();
			UILabel award_date = obj.GetComponentInChildren<UILabel>();
			ItemInfo item_info = U3dCmn.GetItemInfo( loot_data[i].nType1 );
			// Kinds 9 to 12 show the plain amount. Other kinds show the absolute amount with a +
			// on a win or a red - on a loss, so both 500 and -500 display as 500 with that sign.
			if( loot_data[ i ].nType1 == 9 
			   || loot_data[ i ].nType1 == 10
			   || loot_data[ i ].nType1 == 11 
			   || loot_data[ i ].nType1 == 12 ) {
				award_date.text = U3dCmn.GetNumStr( loot_data[ i ].nNum3 );
			} else {
				if( win ) {
					award_date.text = "+"+U3dCmn.GetNumStr( (uint)System.Math.Abs(loot_data[ i ].nNum3) );
				} else {
					award_date.text = "[FF0000]-"+U3dCmn.GetNumStr( (uint)System.Math.Abs(loot_data[ i ].nNum3) ) +"[-]";
				}
			}
			award_icon.spriteName = U3dCmn.GetIconNameFromLootUnit( loot_data[ i ] );
			
			offset_num ++;
		}
	}
	
	/// <summary>
	/// 显示损失详情
	/// </summary>
	private void ShowLossDetail(CombatData combat_data) {
		//玩家名
		attack_loss_title.text = string.Format( U3dCmn.GetWarnErrTipFromMB(103) ) + " " + combat_data.AttackerName;
		//军团名
		if( combat_data.AttackerGuild != string.Empty ) {
			attack_loss_title.text += " (" + combat_data.AttackerGuild + ")";
		}
		//位置信息
		if( !is_chat && combat_data.nCombatType != 121 ) {
			// Attacker coordinates are added only for mail reports that are not type 121.
			attack_loss_title.text += "(" + combat_data.nAttackerPosX + "," + combat_data.nAttackerPosY + ")";
		}
		// This call sets offset, which the defender block uses below.
		GetLossStr( attack_loss_troop_obj, combat_data.AttackArmyArray );
		
		//玩家名
		if( combat_data.nCombatType == 4 || combat_data.nCombatType == 7 ) {
			// Types 4 and 7 use green tip 384, types 5, 8 and 109 use green tip 416, and all other
			// types use tip 104.
			defense_loss_title.text = "[00FF00]" + string.Format( U3dCmn.GetWarnErrTipFromMB(384) ) + "[-] " + combat_data.DefenderName;
		} else if( combat_data.nCombatType == 8 
		          || combat_data.nCombatType == 5
		          || combat_data.nCombatType == 109 ) {
			defense_loss_title.text = "[00FF00]" + string.Format( U3dCmn.GetWarnErrTipFromMB(416) ) + "[-] " + combat_data.DefenderName;
		} else {
			defense_loss_title.text = string.Format( U3dCmn.GetWarnErrTipFromMB(104) ) + " " + combat_data.DefenderName;
		}
		//军团名
		if( combat_data.DefenderGuild != string.Empty ) {
			defense_loss_title.text += " (" + combat_data.DefenderGuild + ")";
		}
		//位置信息
		if( !is_chat && combat_data.nCombatType != 121 
			&& combat_data.nCombatType != 4 
			&& combat_data.nCombatType != 7 ) {
			// Defender coordinates are also left out for types 4 and 7.
			defense_loss_title.text += "(" + combat_data.nDefenderPosX + "," + combat_data.nDefenderPosY + ")";
		}
		// offset still holds what the attacker list left, so two attacker rows put this block at
		// -16 - 19*2 = -54.
		defense_obj.transform.localPosition = new Vector3(0,offset,0);
		// This call resets offset again and leaves it at the height of the defender list.
		GetLossStr( defense_loss_troop_obj, combat_data.DefenderArmyArray );
	}
	
	//部队损失详细信息获取
	public void GetLossStr( GameObject troop_obj, CombatLogArmyUnit[] ArmyArray ) {
		// Merges units that share a troop id and level into one entry. A key enters the table only
		// through a unit whose dead plus hurt is above zero, and later units with that key are
		// added to it.
		Hashtable LossTable = new Hashtable();
		for( int i = 0, max = ArmyArray.Length; i < max; i ++ ) {
			CombatLogArmyUnit army_data = ArmyArray[ i ];//当前兵种数据
			// Gives keys like "12_3", which are split back into id and level below.
			string army_key = string.Format("{0}_{1}", army_data.nExcelID3, army_data.nLevel4);
			if(LossTable.Contains(army_key)){
				LossData LossItem = (LossData)LossTable[army_key];
				LossItem.dead_num += army_data.nDeadNum9;
				LossItem.hurt_num += army_data.nHurtNum8;
				LossTable[army_key] = LossItem;
			}else{
				LossData LossItem;
				LossItem.dead_num = army_data.nDeadNum9;
				LossItem.hurt_num = army_data.nHurtNum8;
				if(LossItem.dead_num + LossItem.hurt_num> 0){
					LossTable.Add(army_key,LossItem);
				}
			}
		}
		// Rows start at -16 and each row lowers offset by 19.
		offset = -16;
		// Removes the rows left by any earlier call before adding new ones.
		U3dCmn.DeleteChildObj(troop_obj);

		//将LossTable排序
		ArrayList LossKeyArrayList = new ArrayList(LossTable.Keys);  
		// Sorts by string order, so "10_1" comes before "2_1".
		LossKeyArrayList.Sort();  
		
		for(int i=0;i<LossKeyArrayList.Count;i++){
			string sKey = (string)LossKeyArrayList[i];
			string[] Items = sKey.Split('_');
			int army_id = int.Parse(Items[0]);
			int army_level = int.Parse(Items[1]);
			LossData CurLossData = (LossData)LossTable[LossKeyArrayList[i]];
			// Tip 266 gets the total lost (dead plus hurt) and then the dead count, so 30 dead and
			// 20 hurt give 50 and 30.
			string sOut = string.Format(U3dCmn.GetWarnErrTipFromMB(266),CurLossData.dead_num + CurLossData.hurt_num,CurLossData.dead_num);
			string tempStr = U3dCmn.GetSoldierDescFromMb(army_id, army_level).Name + " : [FF0000]" + sOut + "[-]";
			string item_name = string.Format( "item{0}", i );
			GameObject obj = NGUITools.AddChild( troop_obj, loss_troop_item );
			// Rows stack downward 19 units apart.
			obj.transform.localPosition = new Vector3( 0, -19 * i, 0 );
			obj.name = item_name;
			//兵种4等级100时图标按110显示
			if( army_id == 4 && army_level == 100) {
				// Only the icon uses the remapped level. The name above was built with level 100.
				army_level = 110;
			}
			obj.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconFromSoldierID(army_id, army_level);
			obj.GetComponentInChildren<UILabel>().text = tempStr;
			
			offset -= 19;
		}
	}
	
	/// <summary>
	/// 回放战报
	/// </summary>
	public void WatchBattle() {
		// Chat reports replay through LaunchChatlBattleWin, and all others through
		// LaunchNormalBattleWin.
		if( is_chat ) {
			BattleManager.Instance.LaunchChatlBattleWin( now_combat_data );
		} else {
			BattleManager.Instance.LaunchNormalBattleWin( now_combat_data );
		}
	}
	
	/// <summary>
	/// 进攻目标
	/// </summary>
	public void AttackTarget() {

		uint pos_x = 0;
		uint pos_y = 0;
		// Targets the other side: the defender's position when the viewer attacked, otherwise the
		// attacker's.
		if( now_combat_data.AttackerAccountID == CommonData.player_online_info.AccountID ) {
			pos_x = now_combat_data.nDefenderPosX;
			pos_y = now_combat_data.nDefenderPosY;
		} else {
			pos_x = now_combat_data.nAttackerPosX;
			pos_y = now_combat_data.nAttackerPosY;
		}

		//判断目标位置是否有采集事件
		if( MarchManager.instance.GetCollectEvent( pos_x, pos_y ) != 0 ) {
			U3dCmn.ShowWarnWindow( U3dCmn.GetWarnErrTipFromMB(92) );
			return;
		}

		//对应类型的转换
		if( now_combat_data.nCombatType == 3 ) {
			if( now_combat_data.AttackerAccountID == CommonData.player_online_info.AccountID ) {
				now_combat_data.nCombatType = 2;
			} else {
				now_combat_data.nCombatType = 1;
			}
		}

		if(now_combat_data.nCombatType == 107)
		{
			if( now_combat_data.AttackerAccountID == CommonData.player_online_info.AccountID ) {
				now_combat_data.nCombatType = 106;
			} else {
				now_combat_data.nCombatType = 1;
			}
		}

		if( now_combat_data.nCombatType == 4 
		   		|| now_combat_data.nCombatType == 7 ) {
			now_combat_data.nCombatType = 1;
		}

	
		GameObject deploy_win = SoldierDeployWin.OpenWindow();
		if( deploy_win != null ) {
			//初始化目标的坐标
			deploy_win.GetComponent<SoldierDeployWin>().InitialMarchData( pos_x, pos_y, now_combat_data.nCombatType );
			// The callback is static on SoldierDeployWin. AttackTargetRst clears it and closes
			// this window.
			SoldierDeployWin.StartBattleCallBack = AttackTargetRst;
		}
	}
	
	/// <summary>
	/// 部署完军队的回调函数
	/// </summary>
	void AttackTargetRst( ) {
		SoldierDeployWin.StartBattleCallBack = null;
		DismissPanel();
	}
	
	/// <summary>
	/// 定位目标
	/// </summary>
	public void LocateTarget() {
		uint pos_x = 0;
		uint pos_y = 0;
		//防止是自己攻击NPC，获得与保卫目标不一致
		if( now_combat_data.AttackerAccountID == CommonData.player_online_info.AccountID ) {
			pos_x = now_combat_data.nDefenderPosX;
			pos_y = now_combat_data.nDefenderPosY;
		} else {
			pos_x = now_combat_data.nAttackerPosX;
			pos_y = now_combat_data.nAttackerPosY;
		}
		
		// Closes windows by prefab path, so this window and the message window both close before
		// the world map opens.
		U3dCmn.SendMessage("Battle/BattleLogWin", "DismissPanel", null);
		U3dCmn.SendMessage("Message/MessageWin", "DismissPanel", null);
		
		SceneManager.instance.OpenWorldMap();
		// The uint coordinates are cast to int for GPSSetLocation.
		TiledStorgeCacheData.instance.GPSSetLocation( (int)pos_x , (int)pos_y );
	}
	
	/// <summary>
	/// 写信件
	/// </summary>
	private void WriteMail() {
		GameObject msg_win = WriteMessageWin.OpenWindow();
		if( msg_win != null ) {
			UIInput recv_input = msg_win.GetComponent<WriteMessageWin>().recv_input;
			if( now_combat_data.AttackerAccountID == CommonData.player_online_info.AccountID ) {
				recv_input.text = now_combat_data.DefenderName;
			} else {
				recv_input.text = now_combat_data.AttackerName;
			}
			// Fills in the opponent as recipient, the defender if the viewer attacked, and
			// disables the input.
			recv_input.enabled = false;
		}
	}
	
	/// <summary>
	/// 转发弹框
	/// </summary>
	private void PopForwardMenu() {
		// Shows or hides the popup from pop and then flips it, so each call toggles the popup.
		if( pop ) {
			popup_obj.SetActive(true);
		} else {
			popup_obj.SetActive(false);
		}
		
		pop = !pop;
	}
	
	/// <summary>
	/// 转发到世界
	/// </summary>
	private void ForwardToWolrd() {
		
		// Builds a prefix from tip 283 or 429 with the attacker name. It uses szObjName for types
		// 4, 7 and 8, and the defender name otherwise.
		string prefix = string.Empty;
		//发起的玩家名字
		if( now_combat_data.nCombatType == 4 ) {
			prefix = string.Format( U3dCmn.GetWarnErrTipFromMB(283), now_combat_data.AttackerName, now_combat_data.szObjName );
		} else if( now_combat_data.nCombatType == 7 || now_combat_data.nCombatType == 8 ) {
			prefix = string.Format( U3dCmn.GetWarnErrTipFromMB(429), now_combat_data.AttackerName, now_combat_data.szObjName );
		} else if(now_combat_data.nCombatType == 6 ) {
			prefix = string.Format( U3dCmn.GetWarnErrTipFromMB(429), now_combat_data.AttackerName, now_combat_data.DefenderName );
		} else {
			prefix = string.Format( U3dCmn.GetWarnErrTipFromMB(283), now_combat_data.AttackerName, now_combat_data.DefenderName );
		}
		
		// Sends the serialized mail unit with the text. This relies on now_mail_unit, which only
		// InitialByMail sets.
		byte[] now_mail_unit_byte = DataConvert.StructToByte( now_mail_unit );
		prefix  += "      " + DataConvert.TimeIntToSMPStr( (int)now_mail_unit.nTime6 );
		ChatManager.Instance.SendWorldData( prefix, now_mail_unit_byte );
		
		// Hides the popup and flips pop so the next PopForwardMenu call shows it again.
		popup_obj.SetActive(false);
		pop = !pop;
	}
	
	/// <summary>
	/// 转发到联盟
	/// </summary>
	private void ForwardToAlliance() {
		
		string prefix = string.Empty;
		// Types 4 and 7 use tip 283 with szObjName. Type 8 uses tip 429 with szObjName, and type 6
		// uses tip 429 with the defender name.
		if( now_combat_data.nCombatType == 4 || now_combat_data.nCombatType == 7 ) {
			prefix = string.Format( U3dCmn.GetWarnErrTipFromMB(283), now_combat_data.AttackerName, now_combat_data.szObjName );
		} else if(now_combat_data.nCombatType == 7 || now_combat_data.nCombatType == 8 ) {
			prefix = string.Format( U3dCmn.GetWarnErrTipFromMB(429), now_combat_data.AttackerName, now_combat_data.szObjName );
		} else if( now_combat_data.nCombatType == 6 ) {
			prefix = string.Format( U3dCmn.GetWarnErrTipFromMB(429), now_combat_data.AttackerName, now_combat_data.DefenderName );
		} else {
			prefix = string.Format( U3dCmn.GetWarnErrTipFromMB(283), now_combat_data.AttackerName, now_combat_data.DefenderName );
		}

		prefix  += "      " + DataConvert.TimeIntToSMPStr( (int)now_mail_unit.nTime6 );

		byte[] now_mail_unit_byte = DataConvert.StructToByte( now_mail_unit );
		ChatManager.Instance.SendAlliancedData( prefix, now_mail_unit_byte );

		popup_obj.SetActive(false);		pop = !pop;
	}
	
}
