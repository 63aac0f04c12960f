using GAMECMD;

/// <summary>
/// One battle as a combat log carries it (BattleManager.CombatDataConvert fills it from GAMECMD.CombatLog):
/// both sides, the seed and first strike for the local replay, the armies and the loot.
/// </summary>
public class CombatData
{
    public uint nRand;
    public byte bAttackerFirst;
    public uint nCombatType;
    public uint nCombatResult;      // 1 = the attacker won

    public ulong AttackerAccountID;
    public uint AttackerLevel;
    public uint AttackerHeadID;
    public string AttackerName;
    public string AttackerGuild;
    public uint nAttackerPosX;
    public uint nAttackerPosY;

    public ulong DefenderAccountID;
    public uint DefenderLevel;
    public uint DefenderHeadID;
    public string DefenderName;
    public string DefenderGuild;
    public uint nDefenderPosX;
    public uint nDefenderPosY;
    public string szObjName;
    public string szObjGuildName;

    // Rates as fractions (0.15 = 15%).
    public float fAttackerCrit;
    public float fAttackerResist;
    public float fAttackerAvoid;
    public float fAttackerAccurate;
    public float fDefenderCrit;
    public float fDefenderResist;
    public float fDefenderAvoid;
    public float fDefenderAccurate;

    public float AttackerFleetMissileAtk;
    public float AttackerFleetMissileRate;
    public bool AttackerFleetMissileOpen;
    public float AttackerFleetArtilleryAtk;
    public float AttackerFleetArtilleryRate;
    public bool AttackerFleetArtilleryOpen;
    public float DefenderFleetMissileAtk;
    public float DefenderFleetMissileRate;
    public bool DefenderFleetMissileOpen;
    public float DefenderFleetArtilleryAtk;
    public float DefenderFleetArtilleryRate;
    public bool DefenderFleetArtilleryOpen;

    public CombatLogArmyUnit[] AttackArmyArray;
    public CombatLogArmyUnit[] DefenderArmyArray;
    public LootUnit[] LootArray;
}
