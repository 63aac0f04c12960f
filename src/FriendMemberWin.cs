/*
 * Popup for one friend that shows name with level, army force and guild, and offers mail, delete
 * and whisper actions. OpenWindow builds it from a prefab at the depth given by CommonData, and
 * DismissPanel gives that depth back before destroying it. InitialData must set now_unit before
 * any action runs.
 */
using UnityEngine;
using GAMECMD;

public class FriendMemberWin : MonoBehaviour 
{
  #region member
  public UILabel name_label;
  public UILabel force_label;
  public UILabel guild_name_label;

  FriendUnit now_unit = new FriendUnit();
  #endregion

  #region initial
  void Awake()
  {
    
  }

  void Start() 
  {
    
  }

  void Update() 
  {
    
  }

  public static GameObject OpenWindow()
  {
    GameObject dlg = U3dCmn.GetObjFromPrefab("Friend/FriendMemberWin");
    if (dlg != null)
    {
      dlg.transform.localPosition = new Vector3(0f, 0f, CommonData.GetDepth());
    }
    return dlg;
  }

  void DismissPanel()
  {
    // Gives back the depth taken in OpenWindow, which was stored as the window's z position.
    CommonData.SubDepth(transform.localPosition.z);
    Destroy(gameObject);
  }

  public void InitialData(FriendUnit unit)
  {
    now_unit = unit;
    name_label.text = DataConvert.BytesToStr(unit.szName3) + " (Lv" + unit.nLevel4 + ")";
    force_label.text = U3dCmn.GetNumStr(unit.nTotalArmyForce8);
    guild_name_label.text = DataConvert.BytesToStr(unit.szGuildName10);
  }

  public void WriteEmail()
  {
    U3dCmn.WritePrivateMail(DataConvert.BytesToStr(now_unit.szName3));
  }

  public void DeleteFriend()
  {
    FriendManager.instance.DeleteFriend(now_unit.nAccountID1);
  }

  public void WhisperFriend()
  {
    SoundManager.PlayClickSound();

    // The chat target is set before the chat window opens, and both friend windows are closed
    // first.
    ChatManager.Instance.to_char_id = now_unit.nAccountID1;
    ChatManager.Instance.to_char_name = DataConvert.BytesToStr(now_unit.szName3);
    DismissPanel();
    U3dCmn.SendMessage("Friend/FriendWin", "DismissPanel", null);
    ChatManager.Instance.OpenChatWin();
    U3dCmn.SendMessage("ChatWin", "ChangeChanelToPrivate", null);
  }
  #endregion
}
