/// <summary>
/// Head of BattleLogicManager.StartBattle's result: 1 = attacker won, 2 = defender won; the attacker's
/// then the defender's ServerBattleResultData follow it.
/// </summary>
public struct ServerBattleRst
{
    public byte BattleResult1;
    public int AttackResultNum2;
    public int DefenseResultNum3;
}
