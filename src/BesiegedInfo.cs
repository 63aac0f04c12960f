/// <summary>
/// Who besieges the player's city (MarchManager.Besieged_Info); EnemyID 0 means nobody. LeaveTime is
/// the absolute time the siege ends.
/// </summary>
public struct BesiegedInfo
{
	public ulong EnemyID;
	public string EnemyName;
	public string GuildName;
	public uint PosX;
	public uint PosY;
	public uint ArmyForce;
	public int LeaveTime;
}
