/// <summary>
/// A side's fleet support in a battle: a missile and an artillery strike, each fired at most once.
/// Rate, Crit and Accurate are in hundredths, on the scale of the 1..100 rolls.
/// </summary>
public class FleetSupportData
{
    public float MissileAtk;
    public int MissileRate;
    public int MissileCrit;
    public int MissileAccurate;
    public bool MissileOpen;
    public float ArtilleryAtk;
    public int ArtilleryRate;
    public int ArtilleryCrit;
    public int ArtilleryAccurate;
    public bool ArtilleryOpen;
}
