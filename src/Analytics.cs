/// <summary>
/// Analytics calls for screens, events and level start, completion and failure; every body is
/// empty, so each call does nothing.
/// </summary>
public static class Analytics 
{
	public static void init()
	{
	}
	public static void LogScreen(string screenName)
	{
	}

	public static void LogEvent(string eventCategory, string eventName, float value)
	{
	}

	public static void LogLevelStart(int levelNo)
	{
	}

	public static void LogLevelComplete(int levelNo)
	{
	}

	public static void LogLevelFail(int levelNo)
	{
	}
}
