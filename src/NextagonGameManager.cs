using UnityEngine;

/// <summary>
/// Has no behaviour; it only occupies a component slot.
/// </summary>
public class NextagonGameManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
