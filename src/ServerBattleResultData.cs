/// <summary>
/// Losses of one grid cell after a battle.
/// </summary>
public struct ServerBattleResultData
{
    public int PosX1;
    public int PosY2;
    public int DeadNum3;
}
