/// <summary>
/// Two play modes: start a sound as is, or with a fade.
/// </summary>
public enum eSoundPlayMode {
	NoFade,
	Fade
}
