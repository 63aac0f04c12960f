/// <summary>
/// Damage multiplier of soldier SoldierID1 against soldier CounterSoldierID2.
/// </summary>
public struct SoldierCounterData
{
    public int SoldierID1;
    public int CounterSoldierID2;
    public float CounterRate3;
}
