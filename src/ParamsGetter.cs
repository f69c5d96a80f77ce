using UnityEngine;

/// <summary>
/// Device parameters the game reads to pick its quality.
/// </summary>
public class ParamsGetter {
	public static int maxTextureSize {
		get { return SystemInfo.maxTextureSize; }
	}
}
