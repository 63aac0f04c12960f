/*
 * Gives access to one static instance, created in the static constructor, and holds a private army
 * deployment array and map coordinates.
 */
using UnityEngine;

public class CrystalManager : MonoBehaviour {
    //·idλÖýøÐÐɼռ
    private GAMECMD.ArmyDeploy[] now_march_soldier;
    //µ±Ç°µØÍ¼Î»ÖÃ
    private uint now_posx, now_posy;
	#region singleton
    private static CrystalManager _instance; 
    private CrystalManager() { }
    static CrystalManager() {
        _instance = new CrystalManager();
    }
    public static CrystalManager Instance { 
        get {
            return _instance;
        }
    }

	#endregion
    void Start() {

    }

    void Update() {

    }
}
