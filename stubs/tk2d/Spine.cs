// Stand-in for Spine (skeleton animation runtime): RankWin.cs imports the namespace and uses nothing from it.
namespace Spine
{
	internal static class Runtime
	{
	}
}
