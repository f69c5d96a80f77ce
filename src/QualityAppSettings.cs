/// <summary>
/// The quality levels the player cycles through; the value is the engine's quality level.
/// </summary>
public enum QualityAppSettings {
	FAST,
	HIGH
}
