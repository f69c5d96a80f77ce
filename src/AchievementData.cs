/// <summary>
/// One achievement set in the Inspector: unlocked once a value of its type reaches value.
/// </summary>
[System.Serializable]
public class AchievementData {
	public string id;
	public AchievementType type;
	public int value;
}
