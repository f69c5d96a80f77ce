/// <summary>
/// Sound channel choice; the main menu's SoundButton is given Both.
/// </summary>
public enum eSoundType {
	Fx,
	Ambiant,
	Both
}
