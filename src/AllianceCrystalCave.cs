/*
 * Backs one crystal cave on the map: InitialData keeps the server's GlobalMine record and shows
 * the owning guild's name. On click, a cave with a guild opens the defender window with that
 * record. A cave without one stores it in AllianceCaveNPCWin's static field and requests the NPC
 * data.
 */
using UnityEngine;

public class AllianceCrystalCave : MonoBehaviour
{
    public UILabel production_label;
    public UILabel station_label;
    public GameObject star_obj;
    public GameObject star_item;
    
    /// <summary>
    /// Filled by InitialData and read by OpenCaveInfoWin, so InitialData must run before any click.
    /// </summary>
    private GAMECMD.GlobalMine now_info;
	
	// Use this for initialization
	void Start ()
    {}

    void Update()
    {
    }


    public void InitialStar(int star)
    {
        U3dCmn.ShowCrystalStar(star_obj, star_item, star);
    }



    public void InitialData(GAMECMD.GlobalMine data)
    {
        now_info = data;
        AllianceCrystalCaveInfo cave_data = U3dCmn.GetAllianceCrystalCaveData(data.nLevel2);

        // The guild name arrives as a byte field and is converted to a string before display.
        string name = DataConvert.BytesToStr(data.szGuildName8);
        if (name == string.Empty)
        {
            station_label.text = name;
        }
        else
        {
            station_label.text =  name;
        } 
    }


    public void OpenCaveInfoWin()
    {
        // A guild ID above zero means an alliance holds the cave. Otherwise the cave is treated as
        // NPC-held.
        if(now_info.nGuildID3 > 0)
        {//查看水晶矿防守情况
            GameObject go = AllianceCaveDefenderWin.OpenWindow();
            AllianceCaveDefenderWin script = go.GetComponent<AllianceCaveDefenderWin>();
            // Set right after creation, before Start requests the defender list with it.
            script.cave_info = now_info;
        }
        else
        {//无联盟的水晶矿(NPC)
            // Stored ahead of the request so the NPC window can read it when it is built.
            AllianceCaveNPCWin.cave_info = now_info;
            AllianceCrystalManager.Instance.GetCaveNPC(now_info.nID1);
        }
    }
}
