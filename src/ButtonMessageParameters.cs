/*
 * Holds one int and one string, set per object in the Inspector.
 */
using UnityEngine;

public class ButtonMessageParameters : MonoBehaviour {
	public int intParam;
	public string stringParam;
}
