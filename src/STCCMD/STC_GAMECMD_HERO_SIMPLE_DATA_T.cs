/*
 * Holds a combat type, a reason and a count; reason_type starts at 1, so reason_fight_cost is 3.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	public struct STC_GAMECMD_HERO_SIMPLE_DATA_T
	{
		public enum reason_type
		{
			reason_auto_supply = 1,
			reason_self_supply,
			reason_fight_cost
		}

		public uint nCombatType1;

		public uint nReason2;

		public int nNum3;
	}
}
