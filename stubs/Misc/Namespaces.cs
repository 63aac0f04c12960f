// Stand-in for the LuaInterface and Lib.Net namespaces: GAMECMD/NetP31.cs imports them and uses nothing from them.
namespace LuaInterface
{
	internal static class Runtime
	{
	}
}

namespace Lib.Net
{
	internal static class Runtime
	{
	}
}
