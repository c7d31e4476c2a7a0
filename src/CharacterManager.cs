using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The store. Each character has an animator and a price; bought characters ("Comprado" + id) and the
/// one in use ("Personagem") are saved, and the one in use is put on the hero at start.
/// </summary>
public class CharacterManager : MonoBehaviour
{
	public List<RuntimeAnimatorController> _animators = new List<RuntimeAnimatorController> ();
	public int[] precos;
	public HUDManager managerAcess;
	public Player playerAcess;

	void Start () {
		playerAcess._anim.runtimeAnimatorController = _animators [PlayerPrefs.GetInt ("Personagem")];
	}

	/// <summary>
	/// Buys the character with saved coins if it is not bought yet, then puts it on the hero. Too few
	/// coins raise Evento.semDinheiro and change nothing.
	/// </summary>
	public void EscolherPersonagem(int id){
		if (PlayerPrefs.GetInt ("Comprado" + id) == 0) {
			if (managerAcess.CoinCount < precos [id]) {
				Evento.semDinheiro ();
				return;
			}
			managerAcess.CoinCount -= precos [id];
			managerAcess.UpdateCoin ();
			PlayerPrefs.SetInt ("CoinCount", managerAcess.CoinCount);
			PlayerPrefs.SetInt ("Comprado" + id, 1);
		}
		PlayerPrefs.SetInt ("Personagem", id);
		playerAcess._anim.runtimeAnimatorController = _animators [id];
	}
}
