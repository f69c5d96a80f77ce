/*
 * Swaps in lowDevicesMaterials at Awake, on the SkinnedMeshRenderer or on the plain renderer, as
 * isSkinnedMesh chooses.
 */
using UnityEngine;

public class ChangeMaterialProperties : MonoBehaviour {

	public Material[]		lowDevicesMaterials;

	Renderer				myRenderer;

	public bool				isSkinnedMesh;
	private SkinnedMeshRenderer		mySkinnedMeshRenderer;

	private void Awake(){

		if (isSkinnedMesh) {
			mySkinnedMeshRenderer = GetComponent< SkinnedMeshRenderer >();

			// The swap happens only when the array has exactly as many entries as the renderer has
			// material slots.
			if (mySkinnedMeshRenderer != null && lowDevicesMaterials != null && lowDevicesMaterials.Length == mySkinnedMeshRenderer.materials.Length) {
				mySkinnedMeshRenderer.materials		= lowDevicesMaterials;
			}

		} else {
			myRenderer	= renderer;
			
			if (myRenderer != null && lowDevicesMaterials != null && lowDevicesMaterials.Length == myRenderer.materials.Length) {
				myRenderer.materials				= lowDevicesMaterials;
			}
		}
	}
}
