// Stand-ins for the game's ad, analytics and share bridges (Chartboost, Flurry, banner, social share, gallery): not
// rebuilt, each prints what it is asked.
using System;
using System.IO;
using UnityEngine;

public class Komunikacija : MonoBehaviour {
	public static bool Chartboost;
	public void RazneFunkcije(string what) { Console.WriteLine("RazneFunkcije " + what); }
	public void LogujFlurryDogadjaj(string dogadjaj) { Console.WriteLine("Flurry " + dogadjaj); }

	public void SkloniChartboost() {
		Chartboost = false;
		Console.WriteLine("Chartboost closed");
	}
}

public class CommunicationColoringPages : MonoBehaviour {
	public static bool smallScreen;
	public void TurnOnBanner() { Console.WriteLine("Banner on"); }
	public void TurnOffBanner() { Console.WriteLine("Banner off"); }
	public void FaceImageShare(string path) { Console.WriteLine("FaceImageShare " + path); }
	public void TwitterImageShare(string path) { Console.WriteLine("TwitterImageShare " + path); }
	public void VKImageShare(string path) { Console.WriteLine("VKImageShare " + path); }
	public void InstagramImageShare(string path) { Console.WriteLine("InstagramImageShare " + path); }
	public void DefaultImageShare(string path) { Console.WriteLine("DefaultImageShare " + path); }

	// The interstitial shows as a Chartboost view until Komunikacija.SkloniChartboost closes it.
	public void InterstitialAds(string place) {
		Komunikacija.Chartboost = true;
		Console.WriteLine("Interstitial " + place);
	}

	// Copies the picture into a Gallery folder beside the prefs.
	public void SaveImage(string path) {
		Console.WriteLine("SaveImage " + path);
		string gallery = Path.Combine(Application.persistentDataPath, "Gallery");
		Directory.CreateDirectory(gallery);
		if (File.Exists(path)) File.Copy(path, Path.Combine(gallery, Path.GetFileName(path)), true);
	}
}
