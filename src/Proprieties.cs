using UnityEngine;

public class Proprieties : MonoBehaviour {
public GameObject[] objs;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Activates every object in objs. An empty array does nothing.
	/// </summary>
	public void Check(){
		if (objs.Length > 0) {
			for (int i = 0; i < objs.Length; i++) {
				objs[i].SetActive(true);
			}
		}
	}

}
