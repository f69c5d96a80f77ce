/// <summary>
/// Four names of saved entries: options, mute, language and quality.
/// </summary>
public enum ElementsToSave {
	OPTIONS,
	MUTE,
	LANGUAGE,
	QUALITY
}
