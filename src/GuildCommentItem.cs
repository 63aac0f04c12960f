/*
 * One comment row in the guild message board. InitialData fills the labels, shows the delete icon
 * when allowed, and sizes the background to the text height. Its buttons open a mail to the author
 * or confirm and send deletion of the comment ID.
 */
using UnityEngine;

public class GuildCommentItem : MonoBehaviour 
{
	public UISprite del_icon;
	public UILabel charname;
	public UILabel time;
	public UILabel content;
	public UISlicedSprite select_bg;

	private GAMECMD.GuildComment now_comment;

	void Start()
	{
	
	}

	void Update()
	{
	
	}

	public void InitialData(GAMECMD.GuildComment comment_data)
	{
		now_comment = comment_data;
		content.text = DataConvert.BytesToStr(comment_data.szText7);
		time.text = DataConvert.TimeIntToStr(comment_data.nTime5);
		charname.text = DataConvert.BytesToStr(comment_data.szName3);
		GuildRight right = U3dCmn.GetGuildRight(GuildManager.instance.my_guild_info.nSelfPosition13);
		// Deletion is offered for the player's own comments, or for any comment when the player's
		// guild position has the ModifyComment right.
		if(comment_data.nCharID1 == CommonData.player_online_info.AccountID || right.ModifyComment == 1)
		{
			del_icon.gameObject.SetActive(true);
		}
		else
		{
			del_icon.gameObject.SetActive(false);
		}

		Bounds time_bounds = NGUIMath.CalculateRelativeWidgetBounds(time.transform);
		Bounds content_bounds = NGUIMath.CalculateRelativeWidgetBounds(content.transform);
		// Each label's height comes from |extents.y - center.y| times its Y scale, plus 25
		// padding; for example, time 20 and content 60 give 105.
		float height = Mathf.Abs(time_bounds.extents.y - time_bounds.center.y)*time.transform.localScale.y + Mathf.Abs(content_bounds.extents.y - content_bounds.center.y) * content.transform.localScale.y + 25.0f;

		// The background's Y scale is twice that height, so 105 becomes 210.
		select_bg.transform.localScale = new Vector3(select_bg.transform.localScale.x, height * 2.0f, 1);
	}

	void WriteMail()
	{
		GameObject write_win = WriteMessageWin.OpenWindow();
		if(write_win != null)
		{
			UIInput recv_input = write_win.GetComponent<WriteMessageWin>().recv_input;
			recv_input.text = DataConvert.BytesToStr(now_comment.szName3);
			recv_input.enabled = false;
		}
	}

	void DeleteComment()
	{
		string tip_content = U3dCmn.GetWarnErrTipFromMB(435);
		PopConfirmWin.instance.ShowPopWin(tip_content, SureDeleteComment);
	}

	void SureDeleteComment(GameObject obj)
	{
		GuildManager.instance.DeleteComment(now_comment.nID4);
	}
}
