using UnityEngine;

public class GuildEventItem : MonoBehaviour
{
    public UILabel content_label;
    public UILabel time_label;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The content arrives as bytes and the time as an integer; both are converted for display.
    /// </summary>
    public void InitialData(GAMECMD.GuildEvent event_data)
    {
        content_label.text = DataConvert.BytesToStr(event_data.Content5);
        time_label.text = DataConvert.TimeIntToSMPStr(event_data.nTime3);
    }
}
