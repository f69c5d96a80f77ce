/// <summary>
/// Goal kinds an achievement can track, each paired with a threshold.
/// </summary>
public enum AchievementType {
	SCORE,
	NEW_NUMBER,
	REMOVE_ADS
}
