using UnityEngine;

// The red low-energy warning; DugmeSoba sends it UgasiSe when the energy is back at 3% or more.
public class CrvenoSve : MonoBehaviour {
	void UgasiSe(){
		gameObject.SetActive(false);
	}
}
