/*
 * Waits 0.3 seconds after this scene starts, then loads the scene at build index 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadGame : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
    {
		StartCoroutine ("LoadNewGame");
	}
	IEnumerator LoadNewGame(){
		yield return new WaitForSeconds (0.3f);
		Application.LoadLevel (1);
	}
	
	
}
