// Stand-in for the maker's RREtcetera device-facts plug-in, so the game's device checks run on this machine. The
// facts are public static fields the host may set.

public static class RREtcetera
{
	public static bool Tablet = false;

	public static int SdkVersion = 19;

	public static bool GoogleTV = false;

	public static bool AmazonTV = false;

	public static bool isTablet()
	{
		return Tablet;
	}

	public static int OSSDKVersion()
	{
		return SdkVersion;
	}

	public static bool IsGoogleTV()
	{
		return GoogleTV;
	}

	public static bool IsAmazonTV()
	{
		return AmazonTV;
	}
}
