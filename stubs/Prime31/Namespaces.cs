// Stand-in for Prime31's P31 and P31RestKit namespaces: src imports them (TreatSoldierItem, SiegeDetailWin, ...) and uses nothing from them.
namespace P31
{
	internal static class Runtime
	{
	}
}

namespace P31RestKit
{
	internal static class Runtime
	{
	}
}
