using UnityEngine;


public class HelpItem : MonoBehaviour
{
    public UILabel title_label;

    HelpInfo now_info;

    public SettingWin setting_win;

	public HelpItem()
	{
	}

	// Use this for initialization
	void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }


    public void InitialData(HelpInfo help_ifo)
    {
        now_info = help_ifo;

        title_label.text = help_ifo.HelpTitle;
    }

    /// <summary>
    /// Passes on the item stored by InitialData, so InitialData must run before this is triggered.
    /// </summary>
    void OpenHelpContent()
    {
        setting_win.OpenHelpContentPanel(now_info);
    }
}
