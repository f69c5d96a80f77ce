/// <summary>
/// The look and role of a tile: idle, in the chain, selectable next, just changed, or removed.
/// </summary>
public enum eNextagonState {
	idle,
	selected,
	available,
	recent,
	deleted
}
