/*
 * Plays the pulo clip once through source each time PuloSound is called.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public AudioSource source;
	public AudioClip pulo;

	public void PuloSound(){
		source.PlayOneShot (pulo);
	}
}
