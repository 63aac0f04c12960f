/// <summary>
/// Kind of battle (the number CombatData.nCombatType carries).
/// </summary>
public enum COMBAT_TYPE
{
}
