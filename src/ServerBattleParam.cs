/// <summary>
/// Head of the battle data that BattleLogicManager.InitialServerData reads; AttackNum27 attacker and
/// DefenseNum28 defender ServerBattleMatrixData records follow it. Rates are fractions.
/// </summary>
public struct ServerBattleParam
{
    public int RandomSeed1;
    public byte AttackFirst2;
    public float AttackCrit3;
    public float AttackResistance4;
    public float AttackAvoid5;
    public float AttackAccurate6;
    public float DefenseCrit7;
    public float DefenseResistance8;
    public float DefenseAvoid9;
    public float DefenseAccurate10;
    public float AttackerFleetMissileAtk12;
    public float AttackerFleetMissileRate13;
    public byte AttackerFleetMissileOpen14;
    public float AttackerFleetArtilleryAtk16;
    public float AttackerFleetArtilleryRate17;
    public byte AttackerFleetArtilleryOpen18;
    public float DefenderFleetMissileAtk20;
    public float DefenderFleetMissileRate21;
    public byte DefenderFleetMissileOpen22;
    public float DefenderFleetArtilleryAtk24;
    public float DefenderFleetArtilleryRate25;
    public byte DefenderFleetArtilleryOpen26;
    public int AttackNum27;
    public int DefenseNum28;
}
