/*
 * Plays one of its audio sources, chosen by its index in zvuci.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour {
	public AudioSource[] zvuci;

	public void PustiZvuk(int i){
		zvuci[i].Play();
	}
}
