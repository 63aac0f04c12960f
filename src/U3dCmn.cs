using System;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using CMNCMD;
using UnityEngine;

/// <summary>
/// The game's shared helpers. The table lookups stand in U3dCmnMB.cs.
/// </summary>
public static partial class U3dCmn
{
	/// <summary>
	/// Byte size of a protocol struct's fixed part, as it goes on the wire (packed; variable arrays count 0).
	/// </summary>
	public static int GetSizeofSimpleStructure<T>()
	{
		return DataConvert.SizeOfFixedPart(typeof(T));
	}

	//////////////////////////////////////////////////////////////////////////
	// 窗口与物体

	/// <summary>
	/// Sends the message to the window or scene object at path ("Quest/QuestWin", "CityMap"); nothing
	/// happens when it is not open.
	/// </summary>
	public static void SendMessage(string path, string method, object arg = null)
	{
		GameObject obj = GameObject.Find(path);
		if (obj != null)
		{
			obj.SendMessage(method, arg);
		}
	}

	/// <summary>
	/// A new copy of the prefab at path, named by the path so that GameObject.Find(path) finds it again.
	/// It has no parent: a window carries the UI root's scale itself (CommonData.iphonescale/ipadscale)
	/// and its z is its depth.
	/// </summary>
	public static GameObject GetObjFromPrefab(string path)
	{
		UnityEngine.Object prefab = Resources.Load(path);
		if (prefab == null)
		{
			return null;
		}
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab);
		obj.name = path;
		return obj;
	}

	/// <summary>
	/// The first object below obj (at any depth, hidden ones included) with that name, or null.
	/// </summary>
	public static GameObject GetChildObjByName(GameObject obj, string name)
	{
		GameObject found = FindChildObj(obj, name);
		if (found == null)
		{
			Transform t = obj.transform.Find(name);
			found = t == null ? null : t.gameObject;
		}
		return found;
	}

	static GameObject FindChildObj(GameObject obj, string name)
	{
		foreach (Transform child in obj.transform)
		{
			if (child.gameObject.name == name)
			{
				return child.gameObject;
			}
			GameObject found = FindChildObj(child.gameObject, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Destroys every child of obj. They are taken off it first, so a grid refilled in the same frame
	/// lays out only the new ones.
	/// </summary>
	public static void DeleteChildObj(GameObject obj)
	{
		for (int i = obj.transform.childCount - 1; i >= 0; i--)
		{
			Transform child = obj.transform.GetChild(i);
			child.parent = null;
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}

	public static void ScaleScreen(Transform trans)
	{
		trans.localScale = GetDeviceType() == DEVICE_TYPE.IPAD ? CommonData.ipadscale : CommonData.iphonescale;
	}

	/// <summary>
	/// A 4:3 screen is laid out as an iPad, a wider one as a phone.
	/// </summary>
	public static DEVICE_TYPE GetDeviceType()
	{
		return (float)Screen.width / Screen.height < 1.5f ? DEVICE_TYPE.IPAD : DEVICE_TYPE.IPHONE;
	}

	/// <summary>
	/// The phone layouts: 2:1 and wider (iPhone X and the like), Android phones, 16:9 (iPhone 5), 3:2.
	/// </summary>
	public static IPHONE_TYPE GetIphoneType()
	{
		float aspect = (float)Screen.width / Screen.height;
		if (aspect >= 2f)
		{
			return IPHONE_TYPE.IPHONEX;
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			return IPHONE_TYPE.ANDROIDPHONE;
		}
		return aspect >= 1.7f ? IPHONE_TYPE.IPHONE5 : IPHONE_TYPE.IPHONE;
	}

	/// <summary>
	/// An iPhone with the notch (not just a wide screen): its layout keeps clear of the rounded corners.
	/// </summary>
	public static bool IsIphoneX()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer && (float)Screen.width / Screen.height >= 2f;
	}

	/// <summary>
	/// Where the label's text ends on the right, in its parent's units (a label's scale is its font
	/// size; a character is about half as wide as it is high).
	/// </summary>
	public static float GetLabelOffsetX(UILabel label)
	{
		int longest = 0;
		foreach (string line in label.text.Split('\n'))
		{
			longest = Math.Max(longest, line.Length);
		}
		return label.transform.localPosition.x + longest * 0.5f * label.transform.localScale.x;
	}

	/// <summary>
	/// How far down the label's last line ends, counted from the parent's origin.
	/// </summary>
	public static float GetLabelOffsetY(UILabel label)
	{
		return -label.transform.localPosition.y + label.text.Split('\n').Length * label.transform.localScale.y;
	}

	//////////////////////////////////////////////////////////////////////////
	// 文字

	/// <summary>
	/// Amounts as the labels show them: exact below 100000, then whole thousands ("1234K"), and from
	/// 100000000 whole millions ("100M").
	/// </summary>
	public static string GetNumStr(long num)
	{
		return num < 0 ? "-" + GetNumStr((ulong)-num) : GetNumStr((ulong)num);
	}

	public static string GetNumStr(ulong num)
	{
		if (num >= 100000000)
		{
			return (num / 1000000) + "M";
		}
		if (num >= 100000)
		{
			return (num / 1000) + "K";
		}
		return num.ToString();
	}

	public static string GetFloatStr(float num, int digits)
	{
		return num.ToString("F" + digits, CultureInfo.InvariantCulture);
	}

	public static int GetNumLength(int num)
	{
		return Math.Abs(num).ToString().Length;
	}

	/// <summary>
	/// "HH:MM:SS"; the hours run past 99 when they must. Below zero counts as zero.
	/// </summary>
	public static string GetTimeStrFromSec(int sec)
	{
		sec = Math.Max(sec, 0);
		return string.Format("{0:D2}:{1:D2}:{2:D2}", sec / 3600, sec / 60 % 60, sec % 60);
	}

	/// <summary>
	/// "Nd HH:MM:SS" from one day up, else "HH:MM:SS".
	/// </summary>
	public static string GetFullTimeStrFromSec(int sec)
	{
		sec = Math.Max(sec, 0);
		if (sec >= 86400)
		{
			return (sec / 86400) + "d " + GetTimeStrFromSec(sec % 86400);
		}
		return GetTimeStrFromSec(sec);
	}

	/// <summary>
	/// "MM:SS" below an hour ("00:00" at the end of a countdown), else "HH:MM:SS".
	/// </summary>
	public static string GetSmpTimeStrFromSec(int sec)
	{
		sec = Math.Max(sec, 0);
		if (sec >= 3600)
		{
			return GetTimeStrFromSec(sec);
		}
		return string.Format("{0:D2}:{1:D2}", sec / 60, sec % 60);
	}

	/// <summary>
	/// The two largest units: "HH:MM" from an hour up, else "MM:SS".
	/// </summary>
	public static string GetTwoNumTimeStrFromSec(int sec)
	{
		sec = Math.Max(sec, 0);
		if (sec >= 3600)
		{
			return string.Format("{0:D2}:{1:D2}", sec / 3600, sec / 60 % 60);
		}
		return string.Format("{0:D2}:{1:D2}", sec / 60, sec % 60);
	}

	/// <summary>
	/// Digits only, and small enough for the int.Parse/uint.Parse that the callers do next.
	/// </summary>
	public static bool IsNumeric(string str)
	{
		int num;
		return int.TryParse(str, NumberStyles.None, CultureInfo.InvariantCulture, out num);
	}

	/// <summary>
	/// "0" for a missing or empty part of a table string, so that it parses.
	/// </summary>
	public static string CheckNullStr(string str)
	{
		return string.IsNullOrEmpty(str) ? "0" : str;
	}

	/// <summary>
	/// 6 to 16 letters and digits (MB_TEXT PASS_ISONLY_NUM_LETTER, PASS_TOO_SHORT, PASS_TOO_LONG).
	/// </summary>
	public static bool CheckPassFormat(string pass)
	{
		return Regex.IsMatch(pass, "^[A-Za-z0-9]{6,16}$");
	}

	/// <summary>
	/// A mail address that fits the 32-byte account field with its ending zero.
	/// </summary>
	public static bool CheckMailFormat(string mail)
	{
		return mail.Length < 32 && Regex.IsMatch(mail, @"^[A-Za-z0-9._%+-]+@[A-Za-z0-9-]+(\.[A-Za-z0-9-]+)+$");
	}

	/// <summary>
	/// Pages of per_page items, at least one: 0 gives 1, 10 of 10 gives 1, 11 gives 2.
	/// </summary>
	public static int GetPageNum(int num, int per_page)
	{
		return num > 0 ? (num - 1) / per_page + 1 : 1;
	}

	//////////////////////////////////////////////////////////////////////////
	// 弹出窗口

	public static void ShowWarnWindow(string content)
	{
		PopWarnWin.OpenWindow(content, null);
	}

	public static void ShowWarnWindowCallback(string content, UIEventListener.VoidDelegate callback)
	{
		PopWarnWin.OpenWindow(content, callback);
	}

	/// <summary>
	/// The prompt stays in the scene once made (hidden above the screen when closed).
	/// </summary>
	public static void ShowPromptWindow(bool auto_close, string content)
	{
		GameObject obj = GameObject.Find("PopWindow/PromptWin");
		if (obj == null)
		{
			obj = GetObjFromPrefab("PopWindow/PromptWin");
		}
		if (obj != null)
		{
			obj.GetComponent<PromptWin>().RevealPanel(auto_close, content);
		}
	}

	/// <summary>
	/// Not enough diamonds: the confirm pop-up offers the recharge window.
	/// </summary>
	public static void ShowRechargePromptWindow()
	{
		PopConfirmWin.instance.ShowPopWin(GetWarnErrTipFromMB((int)MB_TEXT.DIAMOND_NOT_ENOUGH), OpenRechargeWin);
	}

	static void OpenRechargeWin(GameObject obj)
	{
		RechargeWinApple.OpenWindow();
	}

	public static void ShowLackVipWin(string content)
	{
		GameObject obj = LackVipWin.OpenWindow();
		if (obj != null)
		{
			obj.GetComponent<LackVipWin>().InitialData(content);
		}
	}

	/// <summary>
	/// Level up and battle result close themselves and give no depth back, so they take the prompt's
	/// place in front of the windows (z -11, see PromptWin).
	/// </summary>
	public static void ShowLevelUpWindow(uint level)
	{
		GameObject obj = GetSelfClosingPop("PopWindow/LevelUpWin");
		if (obj != null)
		{
			obj.GetComponent<LevelUpWin>().RevealPanel(level);
		}
	}

	public static void ShowBattleResultWin(bool won)
	{
		GameObject obj = GetSelfClosingPop(won ? "PopWindow/YouWonWin" : "PopWindow/YouLostWin");
		if (obj == null)
		{
			return;
		}
		if (won)
		{
			obj.GetComponent<YouWonWin>().RevealPanel();
		}
		else
		{
			obj.GetComponent<YouLostWin>().RevealPanel();
		}
	}

	static GameObject GetSelfClosingPop(string path)
	{
		GameObject obj = GetObjFromPrefab(path);
		if (obj != null)
		{
			obj.transform.localPosition = new Vector3(0f, 0f, -11f);
		}
		return obj;
	}

	/// <summary>
	/// The battle report of a fight just watched: with a title it is judged for the attacker
	/// (InitialCombatData), without one for the player (InitialByCombatData).
	/// </summary>
	public static void OpenBattleResult(CombatData combat_data, string title)
	{
		GameObject obj = BattleLogWin.OpenWindow();
		if (obj == null)
		{
			return;
		}
		if (string.IsNullOrEmpty(title))
		{
			obj.GetComponent<BattleLogWin>().InitialByCombatData(combat_data);
		}
		else
		{
			obj.GetComponent<BattleLogWin>().InitialCombatData(combat_data, title);
		}
	}

	public static void ShowIsOkIcon(UISprite icon, bool ok)
	{
		icon.spriteName = ok ? "duihao" : "xhao";
	}

	/// <summary>
	/// Quality counts half stars: 5 shows two stars and a half one.
	/// </summary>
	public static void ShowEquipStar(GameObject star_obj, GameObject star_item, int star)
	{
		ShowStars(star_obj, star_item, star / 2, star % 2 == 1);
	}

	public static void ShowCrystalStar(GameObject star_obj, GameObject star_item, int star)
	{
		ShowStars(star_obj, star_item, star, false);
	}

	/// <summary>
	/// Copies of star_item in a row under star_obj, one star's width apart; a half star is a copy
	/// of half the width.
	/// </summary>
	static void ShowStars(GameObject star_obj, GameObject star_item, int full, bool half)
	{
		DeleteChildObj(star_obj);
		Vector3 size = star_item.transform.localScale;
		for (int i = 0; i < full + (half ? 1 : 0); i++)
		{
			GameObject star = NGUITools.AddChild(star_obj, star_item);
			star.name = "Star" + (i + 1);
			star.transform.localPosition = new Vector3(i * size.x, 0f, 0f);
			if (i == full)
			{
				star.transform.localScale = new Vector3(size.x / 2f, size.y, size.z);
			}
		}
	}

	/// <summary>
	/// A new mail to name, the receiver locked (as PlayerSmpInfoWin.WriteEmail does it).
	/// </summary>
	public static void WritePrivateMail(string name)
	{
		GameObject obj = WriteMessageWin.OpenWindow();
		if (obj != null)
		{
			UIInput input = obj.GetComponent<WriteMessageWin>().recv_input;
			input.text = name;
			input.enabled = false;
		}
	}

	//////////////////////////////////////////////////////////////////////////
	// 玩家数值

	/// <summary>
	/// The lord's own command (troops per slot): the COM skill's level-0 row. The COM skill's levels
	/// add to it (GetAddCom); its Effect counts the whole command at each level.
	/// </summary>
	public static uint GetComOfChar()
	{
		return (uint)GetSkillInfoFromMb((uint)SKILL_TYPE.COM, 0).Effect;
	}

	public static uint GetAddCom()
	{
		uint level = SkillManager.instance.GetSkillInfo((uint)SKILL_TYPE.COM).nLevel2;
		float add = GetSkillInfoFromMb((uint)SKILL_TYPE.COM, level).Effect - GetSkillInfoFromMb((uint)SKILL_TYPE.COM, 0).Effect;
		return add > 0f ? (uint)add : 0u;
	}

	public static uint GetTotalCom()
	{
		return GetComOfChar() + GetAddCom();
	}

	public static uint GetMedalNum()
	{
		return ItemsManager.instance.GetItem((uint)ItemExcelID.MEDAL).nNum2;
	}

	/// <summary>
	/// The player's amount of a RESOURCE_TYPE.
	/// </summary>
	public static uint GetOwnResNumByType(uint res_type)
	{
		switch ((RESOURCE_TYPE)res_type)
		{
		case RESOURCE_TYPE.IRON: return CommonData.player_online_info.Iron;
		case RESOURCE_TYPE.OIL: return CommonData.player_online_info.Oil;
		case RESOURCE_TYPE.SILICON: return CommonData.player_online_info.Silicon;
		case RESOURCE_TYPE.GOLD: return CommonData.player_online_info.Gold;
		}
		return 0;
	}

	/// <summary>
	/// The player's amount of the resource that a resource building makes (StatusInfo.ResType).
	/// </summary>
	public static uint GetOwnResNumByBuilding(uint building)
	{
		switch ((EVENT_TYPE)building)
		{
		case EVENT_TYPE.RESOURCE_IRON: return CommonData.player_online_info.Iron;
		case EVENT_TYPE.RESOURCE_OIL: return CommonData.player_online_info.Oil;
		case EVENT_TYPE.RESOURCE_SILICON: return CommonData.player_online_info.Silicon;
		case EVENT_TYPE.RESOURCE_GOLD: return CommonData.player_online_info.Gold;
		}
		return 0;
	}

	/// <summary>
	/// What the worn equipment adds to a property, as a fraction (0.125 = 12.5%).
	/// </summary>
	public static float CalcEquipAdd(PropertyType type)
	{
		float add = 0f;
		foreach (DictionaryEntry entry in EquipManager.Instance.MyEquipMap)
		{
			GAMECMD.CharEquip equip = (GAMECMD.CharEquip)entry.Value;
			EquipInfo info = GetEquipInfo(equip.nExcelID3, equip.nLevel4);
			switch (type)
			{
			case PropertyType.ATK: add += info.ATK; break;
			case PropertyType.DEF: add += info.DEF; break;
			case PropertyType.CRIT: add += info.CRIT; break;
			case PropertyType.RESIST: add += info.RESIST; break;
			case PropertyType.AVOID: add += info.AVOID; break;
			case PropertyType.ACCURATE: add += info.ACCURATE; break;
			}
		}
		return add;
	}

	/// <summary>
	/// The equipment's add, and for attack and defence the player's skill for that troop kind
	/// (SKILL_TYPE: kind n has attack 2n-1 and defence 2n).
	/// </summary>
	public static float CalSoldierTotalAdd(uint soldier_id, PropertyType type)
	{
		float add = CalcEquipAdd(type);
		if (type == PropertyType.ATK || type == PropertyType.DEF)
		{
			uint skill_id = (soldier_id - 1) * 2 + (uint)type;
			add += GetSkillInfoFromMb(skill_id, SkillManager.instance.GetSkillInfo(skill_id).nLevel2).Effect;
		}
		return add;
	}

	public static uint CalcBaseForce(uint excel_id, uint level, uint num)
	{
		return (uint)(GetSoldierInfoFromMb((int)excel_id, (int)level).Force * num);
	}

	/// <summary>
	/// The resource a drop-down entry names (its object name: the resource's name or its RESOURCE_TYPE
	/// name); ALL otherwise.
	/// </summary>
	public static RESOURCE_TYPE GetResType(string name)
	{
		foreach (RESOURCE_TYPE type in Enum.GetValues(typeof(RESOURCE_TYPE)))
		{
			if (string.Equals(name, type.ToString(), StringComparison.OrdinalIgnoreCase) || name == GetResName((uint)type))
			{
				return type;
			}
		}
		return RESOURCE_TYPE.ALL;
	}

	/// <summary>
	/// The kill ranking a drop-down entry names ("History", "Last Week", "This Week"); HISTORY otherwise.
	/// </summary>
	public static TROOP_KILL_TYPE GetTroopKillType(string name)
	{
		string key = name.Replace(" ", "").Replace("_", "");
		foreach (TROOP_KILL_TYPE type in Enum.GetValues(typeof(TROOP_KILL_TYPE)))
		{
			if (string.Equals(key, type.ToString().Replace("_", ""), StringComparison.OrdinalIgnoreCase))
			{
				return type;
			}
		}
		return TROOP_KILL_TYPE.HISTORY;
	}

	/// <summary>
	/// The talent line: the title, then each crit, resist, avoid and accurate bonus the soldier has,
	/// e.g. "Talent: Crit+10% Accurate+5%".
	/// </summary>
	public static string GetSoldierTalentStr(SoldierMBInfo info)
	{
		float[] adds = { info.CritAdd, info.ResistAdd, info.AvoidAdd, info.AccurateAdd };
		string str = GetWarnErrTipFromMB((int)MB_TEXT.SOLDIER_TALENT);
		for (int i = 0; i < adds.Length; i++)
		{
			if (adds[i] != 0f)
			{
				str += " " + GetWarnErrTipFromMB((int)MB_TEXT.CRIT_TITLE + i) + "+" + Convert.ToInt32(adds[i] * 100) + "%";
			}
		}
		return str;
	}

	/// <summary>
	/// Whether the running Rise of Empire event counts this kind of deed: its EventStr lists the kinds
	/// as '*'-separated numbers.
	/// </summary>
	public static bool IsEventOpenOfRiseofEmpire(RISEOFEMPIRE_EVENT_TYPE type)
	{
		ServerEventInfo info = EventManager.Instance.GetServerEventInfo((uint)SERVERACTIVITY.SERVERACTIVITY_DEVELOP);
		return Array.IndexOf((info.EventStr ?? string.Empty).Split('*'), ((int)type).ToString()) >= 0;
	}
}
