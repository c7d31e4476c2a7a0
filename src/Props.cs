/*
 * Marks a direction-change wall: on contact, Player copies factor and calls ActiveObjects.
 */
using UnityEngine;

public class Props : MonoBehaviour
{
	[Range(-1,1)]
	public int factor;
	public bool isEnable;
	public GameObject layerActive;

	public void ActiveObjects(){
		if (layerActive != null) {
			layerActive.SetActive (isEnable);
		}
	}
}
