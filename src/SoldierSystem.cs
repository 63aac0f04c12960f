/// <summary>
/// Soldier kinds by battle SoldierID: 1 hits one target, 2 the front of each column, 3 a whole column,
/// 4 everything; 16 and 17 are the fleet's missile and artillery strikes.
/// </summary>
public class SoldierSystem
{
    public enum SoldierType
    {
        Tank = 1,
        Howitzer = 2,
        Airplane = 3,
        Rocket = 4,
        Fleet = 16,
        Territory = 17,
    }
}
