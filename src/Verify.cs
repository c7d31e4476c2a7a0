using UnityEngine;

/// <summary>
/// Sits on a level. _Verify puts the level back as it started: its Proprieties show their objects again
/// and its coins return to their places, ready to be picked up.
/// </summary>
public class Verify : MonoBehaviour
{
	Coin[] coins;
	Vector3[] posicoes;

	public void _Verify(){
		// The first call comes before the level is ever shown, so the coins are still in place.
		if (coins == null) {
			coins = GetComponentsInChildren<Coin> (true);
			posicoes = new Vector3[coins.Length];
			for (int i = 0; i < coins.Length; i++) {
				posicoes [i] = coins [i].transform.position;
			}
		}
		foreach (Proprieties p in GetComponentsInChildren<Proprieties> (true)) {
			p.Check ();
		}
		for (int i = 0; i < coins.Length; i++) {
			coins [i].canFollow = false;
			coins [i].tag = "Coin";
			coins [i].transform.position = posicoes [i];
			coins [i].gameObject.SetActive (true);
		}
	}
}
