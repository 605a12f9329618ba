/// <summary>
/// Each value must be the ID that Play Games uses for that achievement or leaderboard. Const values
/// are copied into calling code at compile time, so callers need rebuilding after a change.
/// </summary>
public static class GPGSIds
{
    public const string achievement_first_race_won = "ACHIEVEMENT_FIRST_RACE_WON_ID"; // First Race Won
    public const string leaderboard_top_racers__track_2 = "LEADERBOARD_TOP_RACERS_TRACK_2_ID"; // Top Racers! - Track 2
    public const string achievement_all_tracks_complete = "ACHIEVEMENT_ALL_TRACKS_COMPLETE_ID"; // All Tracks Complete
    public const string leaderboard_top_racers__track_1 = "LEADERBOARD_TOP_RACERS_TRACK_1_ID"; // Top Racers! - Track 1
    public const string achievement_fully_unlocked = "ACHIEVEMENT_FULLY_UNLOCKED_ID"; // Fully Unlocked
    public const string achievement_first_upgrade = "ACHIEVEMENT_FIRST_UPGRADE_ID"; // First Upgrade
    public const string achievement_one_down = "ACHIEVEMENT_ONE_DOWN_ID"; // One Down
    public const string leaderboard_top_racers__track_3 = "LEADERBOARD_TOP_RACERS_TRACK_3_ID"; // Top Racers! - Track 3
}
