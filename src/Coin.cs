using UnityEngine;

/// <summary>
/// Once picked up (canFollow), flies to the HUD object named by localAlvo, then counts once and hides.
/// </summary>
public class Coin : MonoBehaviour
{
	public static string localAlvo = "Direito";
	public bool canFollow;
	public float velocidade = 20f;

	void Update () {
		if (canFollow) {
			Transform alvo = GameObject.Find (localAlvo).transform;
			transform.position = Vector3.MoveTowards (transform.position, alvo.position, velocidade * Time.deltaTime);
			if (Vector3.Distance (transform.position, alvo.position) < 0.01f) {
				canFollow = false;
				Evento.coin ();
				gameObject.SetActive (false);
			}
		}
	}
}
