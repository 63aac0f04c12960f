/*
 * Level-up banner that closes the prompt window, plays the level-up sound, shows the new level in
 * its title and scales in. It then destroys itself two seconds later. The moving text label starts
 * hidden and only appears once PlayFontAnim runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelUpWin : MonoBehaviour
{
    public TweenScale popwin_scale;
    public TweenPosition font_position;
    public UILabel pop_title;
    public UILabel pop_text;
    public GameObject reward_obj;
    public GameObject reward_item;

    // Use this for initialization
    void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            this.transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            this.transform.localScale = CommonData.ipadscale;
        }

        font_position.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RevealPanel(uint level)
    {
        U3dCmn.SendMessage("PopWindow/PromptWin", "UnRevealPanel", null);

        SoundManager.PlayPlayerLevelupMusic();

        pop_title.text = "Level " + level;
        popwin_scale.Play(true);

        // Stopping first makes a repeated RevealPanel restart the two-second timer rather than run
        // two countdowns. The string form is what lets StopCoroutine find it by name.
        this.StopCoroutine("CloseCountdown");
        this.StartCoroutine("CloseCountdown");
    }

    IEnumerator CloseCountdown()
    {
        yield return new WaitForSeconds(2.0f);
        Destroy(this.gameObject);
    }

    public void PlayFontAnim()
    {
        font_position.gameObject.SetActive(true);
        font_position.Play(true);
    }

    private void DismissPanel()
    {
        Destroy(this.gameObject);
    }
}
