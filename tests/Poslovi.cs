/*
 * Runs the example's commands through Scena.Komanda and checks the captured console output and the
 * PlayerPrefs counts. Each test gets a new instance whose constructor points persistentDataPath at
 * a fresh temporary folder, resets the static flags, redirects Console to a StringWriter and
 * rebuilds the scene. Dispose deletes the folder. Parallel runs are turned off because the tests
 * share static state: the console, the object list and the flags.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job through the example's scene, with the prefs and the pictures in a temporary folder.
public class Poslovi : IDisposable {
	readonly StringWriter izlaz = new StringWriter();
	readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	public Poslovi() {
		Application.persistentDataPath = folder;
		// Statics outlive a test, so a flag left true by an earlier test would change how escape
		// and clicks behave.
		Komunikacija.Chartboost = DialogsControl.dialogActive = ScreensControl.nextImage = false;
		Console.SetOut(izlaz);
		SceneManager.build = Scena.Napravi;
		// LoadScene deactivates and drops the previous test's objects before it calls build.
		SceneManager.LoadScene("Igra");
	}

	public void Dispose() { if (Directory.Exists(folder)) Directory.Delete(folder, true); }

	string Run(params string[] komande) {
		// Clearing first makes the returned text hold only the output of these commands.
		izlaz.GetStringBuilder().Clear();
		foreach (string k in komande) Scena.Komanda(k);
		return izlaz.ToString();
	}

	[Fact]
	public void EnergyShowsPercentColourMarkerAndWarning() {
		Assert.Contains("2% warning True particle False marker (0.00, -0.75, 0.00) colour RGB(0.980, 0.020, 0.000)", Run("energy 2"));
		Assert.Contains("50% warning False particle True marker (0.00, -0.38, 0.00) colour RGB(0.500, 0.500, 0.000)", Run("energy 50"));
		// An energy of 150 shows as 100% with full green, so the shown energy stops at 100.
		Assert.Contains("100% warning False particle True marker (0.00, 0.00, 0.00) colour RGB(0.000, 1.000, 0.000)", Run("energy 150"));
	}

	[Fact]
	public void OpeningShowsTheFinishedPictureTheRowAndTheAds() {
		PlayerPrefs.SetInt("ImageNumForShare", 3);
		Directory.CreateDirectory(folder + "/Finished");
		File.Copy(AppContext.BaseDirectory + "Resources/ResourcesColoring/Images/0.png", folder + "/Finished/Photo3.png");
		Assert.Equal("RazneFunkcije ShareGalery2\nInterstitial MiniIgrica\nBanner on\npicture 4x4\n"
			+ "SaveShareButton (-2.50, -1.25, 0.00)\nVKShareButton (2.50, -1.25, 0.00)\nscreen 2\n", Run("open"));
		Assert.Equal(100, PlayerPrefs.GetInt("EnergijaSobaIgra"));
		Assert.Equal(1, PlayerPrefs.GetInt("ObojenaSlikaColoringBook"));
	}

	[Fact]
	public void SharingAndSavingHandThePictureOnAndCount() {
		string slika = folder + "/Finished/Photo0.png";
		// Opening shows an interstitial, so the first click after it shares nothing until escape
		// closes the ad.
		Assert.DoesNotContain("VKImageShare", Run("open", "click VKShareButton"));
		Run("escape");
		// No ImageNumForShare is set here, so GetInt gives 0 and the picture is Photo0.
		Assert.Equal("Play ClickSound\nFlurry bojankice_sharePhoto_0\nVKImageShare " + slika + "\nscreen 2\n", Run("click VKShareButton"));
		Assert.Equal("Play ClickSound\nSaveImage " + slika + "\nscreen 2\n", Run("click SaveShareButton"));
		Run("click SetAsRoomDecorButton");
		// The first click was swallowed by the ad, so the count is 2, from the VK share and the
		// save.
		Assert.Equal(2, PlayerPrefs.GetInt("ShareSlikeBojanke"));
		Assert.Equal(1, PlayerPrefs.GetInt("SetAsRoomDecor"));
	}

	[Fact]
	public void EscapeBackHomeAndNextLeaveTheShareScreen() {
		Run("open");
		Assert.Equal("Chartboost closed\nscreen 2\n", Run("escape"));
		DialogsControl.dialogActive = true;
		// While a dialog is open, escape changes nothing.
		Assert.Equal("screen 2\n", Run("escape"));
		DialogsControl.dialogActive = false;
		Assert.Equal("Banner off\nscreen 1\n", Run("escape"));
		Assert.EndsWith("Banner off\nscreen 1\n", Run("open", "escape", "click BackButton"));
		Assert.EndsWith("Banner off\nscreen 0\n", Run("open", "escape", "click HomeButton"));
		Assert.False(ScreensControl.nextImage);
		Assert.EndsWith("Banner off\nscreen 0\n", Run("open", "escape", "click NextButton"));
		Assert.True(ScreensControl.nextImage);
	}

	[Fact]
	public void ASetNetworkJoinsTheRowAndShares() {
		PlayerPrefs.SetInt("ImaTwitter", 1);
		// With a third network, the row spreads from ±2.50 to -3.33, 0 and 3.33.
		Assert.Contains("SaveShareButton (-3.33, -1.25, 0.00)\nTwitterShareButton (-0.00, -1.25, 0.00)\nVKShareButton (3.33, -1.25, 0.00)\n", Run("open"));
		Assert.Contains("TwitterImageShare", Run("escape", "click TwitterShareButton"));
	}

	[Fact]
	public void APressReleasedOnAnotherButtonOnlyAnimates() {
		Run("open", "escape");
		Animator vk = GameObject.Find("VKShareButton").GetComponent<Animator>();
		izlaz.GetStringBuilder().Clear();
		Scena.Mis("VKShareButton", true);
		Assert.True(vk.GetBool("buttonPressed"));
		Scena.Mis("SaveShareButton", false);
		// Releasing over another button clears the pressed state without sharing anything.
		Assert.False(vk.GetBool("buttonPressed"));
		Assert.Equal("", izlaz.ToString());
	}
}
