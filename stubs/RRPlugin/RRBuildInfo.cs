// Stand-in for the maker's RR_BuildInfo plug-in (the build's facts), so the game can read its version on this machine.

namespace RR_BuildInfo
{
	public class BuildInfo
	{
		public string GameVersion = "1.0";
	}

	public static class RRBuildInfo
	{
		public static BuildInfo GetInfo()
		{
			return new BuildInfo();
		}
	}
}
