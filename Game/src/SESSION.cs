using UnityEngine;

/// <summary>
/// The race session: the stats gathered during the race and the record compiled from them.
/// </summary>
public class SESSION
{
	public static float START_TIME;
	public static float END_TIME;

	public class STAT
	{
		public static long OPPONENT_SCORE;
		public static int VEHICLE_DMG;
		public static long BEST_COMBO;
		public static float TOP_SPEED;
		public static float LONGEST_DRIFT;
		public static int OFF_TRACK;
		public static float TOTAL_DRIFT_LEN;
		public static int TIME_LEFT;
		public static int RACE_TIME;
		public static int PLAY_TIME;
		public static bool PLAYER_WON;
	}

	public class RECORD
	{
		public static long TOTAL_SCORE;
		// 0 none, 1 bronze, 2 silver, 3 gold
		public static int CUP;
	}

	/// <summary>
	/// The total score is the race's points; the cup is the best threshold in CONST it reaches.
	/// </summary>
	public static void CompileRecordsFromStats(long points)
	{
		RECORD.TOTAL_SCORE = points;
		if (points >= CONST.GOLDEN_CUP_PTS)
			RECORD.CUP = 3;
		else if (points >= CONST.SILVER_CUP_PTS)
			RECORD.CUP = 2;
		else if (points >= CONST.BRONZE_CUP_PTS)
			RECORD.CUP = 1;
		else
			RECORD.CUP = 0;
		Debug.Log("Session compiled: score " + RECORD.TOTAL_SCORE + " cup " + RECORD.CUP + " race time " + STAT.RACE_TIME);
	}
}
