/// <summary>
/// Names of the race events dispatched through EventDispatcherManager, beside DMEvent's own.
/// </summary>
public class GameEvent
{
	public static string PAUSE_GAME = "Pause_Game";
	public static string RESUME_GAME = "Resume_Game";
	public static string GAME_TIME_UP = "Game_Time_Up";
	public static string PRACTICE_END = "Practice_End";
}
