/// <summary>
/// One unit of the battle grid as the server sends it: row PosX1, column PosY2.
/// </summary>
public struct ServerBattleMatrixData
{
    public int PosX1;
    public int PosY2;
    public int SoldierID3;
    public int SoldierLevel4;
    public float Atk5;
    public float Def6;
    public int Num7;
}
