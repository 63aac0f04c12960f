/// <summary>
/// The ForceExit byte of BTManager.QuitBT: 1 leaves a treasure hunt that is under way (as the battle
/// window does), 0 only leaves the team that is forming (as the room window does).
/// </summary>
public static class BTQuitType
{
	public const byte BT_QUIT_SELF = 1;
}
