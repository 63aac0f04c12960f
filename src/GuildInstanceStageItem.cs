/*
 * Shows one stage marker on the guild instance map. InitialStage places and labels it from the
 * static stage data. InitialStageInfo switches it between a boss icon with a health bar and a
 * reward box, based on the server status. A tap then either asks for the stage details or claims
 * the box reward, so both initializers must run before OpenStageInfoWin.
 */
using UnityEngine;

public class GuildInstanceStageItem : MonoBehaviour
{
    public tk2dSprite stage_icon;
    public UISprite box_icon;
    public UILabel star_label;
    public UISlider blood_slider;

    private GuildInstanceInfo now_info;
    private GAMECMD.EliteChallengeStageStatus now_status;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitialStage(GuildInstanceInfo info)
    {
        now_info = info;
        stage_icon.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        // Integer division makes each pair of stage IDs share one icon: IDs 1 and 2 both give
        // "sc0", and ID 5 gives "sc2".
        string sprite_name = "sc" + ((info.ID - 1) / 2);
        stage_icon.spriteId = stage_icon.GetSpriteIdByName(sprite_name);
        transform.localPosition = new Vector3(info.PosX, info.PosY, 1);
        star_label.text = info.ID.ToString();
    }

    public void InitialStageInfo(GAMECMD.EliteChallengeStageStatus info)
    {
        now_status = info;
        // A finished stage hides the icon and the bar and shows the box instead, using the open
        // sprite once its reward has been fetched.
        if (info.bFinished4 == 1)
        {
            stage_icon.gameObject.SetActive(false);
            blood_slider.gameObject.SetActive(false);

            box_icon.gameObject.SetActive(true);

            if (info.bFetched5 == 1)
            {
                box_icon.spriteName = "draw_box2_open";
            }
            else
            {
                box_icon.spriteName = "draw_box2";
            }
        }
        else
        {
            stage_icon.gameObject.SetActive(true);
            blood_slider.gameObject.SetActive(true);

            box_icon.gameObject.SetActive(false);

            float value = 1.0f;
            // The bar shows remaining force over total force, so 300 left of 1200 gives 0.25. A
            // total of zero leaves the bar full at 1.
            if (info.nTotalForce2 > 0)
            {
                value = (float)info.nLeftForce3 / info.nTotalForce2;
            }

            blood_slider.sliderValue = value;
        }
    }

    void OnDrag(Vector2 delta)
    {
        // Lets NGUI decide by drag distance whether the press still counts as a click, so dragging
        // the map does not also open a stage.
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
    }

    public void OpenStageInfoWin()
    {
        // An unfinished stage requests its details. A finished stage claims the reward only while
        // it is unfetched, and otherwise the tap does nothing.
        if (now_status.bFinished4 != 1)
            GuildInstanceManager.Instance.GetInstanceDetailInfo(now_info.ID);
        else
        {
            if (now_status.bFetched5 != 1)
            {
                GuildInstanceManager.Instance.GetReward(now_info.ID);
            }
        }
    }
}
