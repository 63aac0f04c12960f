/// <summary>
/// One entry of the arena challenge log: its time, its text and the combat log to replay.
/// </summary>
public struct ArenaCombatLog
{
    public uint nTime2;
    public int nTextLen3;
    public byte[] Text4;
    public int nCombatLogLen5;
    public byte[] CombatLog6;
}
