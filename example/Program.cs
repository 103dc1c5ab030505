// The start, doing the engine's part: builds the scene as the Unity scene would, then runs typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Napravi registers itself with SceneManager, so a later LoadScene rebuilds this same scene. Each
// input line then runs as one command until ReadLine returns null.
Scena.Napravi();
string line;
while ((line = Console.ReadLine()) != null) Scena.Komanda(line);

public static class Scena {
	/// <summary>
	/// These six become ShareScreen.Buttons in this order, all made at the screen's origin; the
	/// open command lists the active ones in the same order.
	/// </summary>
	static readonly string[] red = { "SaveShareButton", "FaceShareButton", "TwitterShareButton", "InstagramButton", "DefaultShareButton", "VKShareButton" };
	static readonly string[] ostali = { "BackButton", "HomeButton", "NextButton", "SetAsRoomDecorButton" };

	static GameObject Objekat(string name, GameObject parent, float x = 0, float y = 0) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>
	/// The collider is 1 unit each way by default and lets Physics.Raycast hit the button; the
	/// Animator holds its pressed state.
	/// </summary>
	static Transform Dugme(string name, GameObject parent, float x, float y) {
		GameObject g = Objekat(name, parent, x, y);
		g.AddComponent<BoxCollider>();
		g.AddComponent<Animator>();
		return g.transform;
	}

	public static void Napravi() {
		SceneManager.build = Napravi;
		Camera cam = Objekat("HudCamera", null).AddComponent<Camera>();
		// At z -10, a ray from this camera starts 9.5 in front of a button's near face at z -0.5.
		cam.transform.position = new Vector3(0, 0, -10);
		GameObject screens = Objekat("Screens", null);
		ScreensControl sc = screens.AddComponent<ScreensControl>();
		// Index 0 is the start screen, 1 the gallery and 2 the share screen; EnableScreen and the
		// printed screen number use these indices.
		sc.screens = new[] { Objekat("StartScreen", screens), Objekat("GalleryScreen", screens), Objekat("ShareScreen", screens) };
		sc.screens[1].SetActive(false);
		sc.screens[2].SetActive(false);
		ShareScreen share = sc.screens[2].AddComponent<ShareScreen>();
		share.HudCamera = cam;
		share.sharePlaneMat = new Material();
		share.screenControl = sc;
		share.Buttons = red.Select(n => Dugme(n, sc.screens[2], 0, 0)).ToArray();
		// The other four sit in a row at y 3, three apart (x -4.5, -1.5, 1.5, 4.5), and are
		// reached only by name.
		for (int i = 0; i < ostali.Length; i++) Dugme(ostali[i], sc.screens[2], -4.5f + 3 * i, 3);

		GameObject sounds = Objekat("Sounds", null);
		sounds.AddComponent<SoundControl>().zvuci = new[] { Objekat("ClickSound", sounds).AddComponent<AudioSource>() };
		Objekat("Komunikacija", null).AddComponent<Komunikacija>();
		Objekat("CommunicationColoringPages", null).AddComponent<CommunicationColoringPages>();
		Objekat("brojacAchivement", null).AddComponent<AchCounter>();

		GameObject soba = Objekat("DugmeSoba", null, 20, 0);
		DugmeSoba d = soba.AddComponent<DugmeSoba>();
		d.energijaText = Objekat("EnergijaText", soba).AddComponent<TextMesh>();
		d.particle = Objekat("Particle", soba);
		d.crvenoSve = Objekat("CrvenoSve", soba);
		d.crvenoSve.AddComponent<CrvenoSve>();
		d.crvenoSve.SetActive(false);
		d.gradColor = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(1, 0, 0), 0), new GradientColorKey(new Color(0, 1, 0), 1) } };
		d.progressGame = Objekat("Marker", soba).transform;
		d.bojaProgress1 = Objekat("Boja1", soba).AddComponent<SpriteRenderer>();
		d.bojaProgress2 = Objekat("Boja2", soba).AddComponent<SpriteRenderer>();
	}

	// One frame of a mouse press (or release) at the named object's point on the screen.
	public static void Mis(string name, bool dole) {
		GameObject g = GameObject.Find(name);
		if (g == null) {
			Console.WriteLine("no active " + name);
			return;
		}
		// For example, a button at (-4.5, 3, 0) maps to about (316, 576), since the half width is
		// 5·1280/720 ≈ 8.89.
		Input.mousePosition = GameObject.Find("HudCamera").GetComponent<Camera>().WorldToScreenPoint(g.transform.position);
		Input.mouseDown = dole;
		Input.mouseUp = !dole;
		// RunFrame clears the press flags after Update, so a press and a release take two frames.
		GameObject.RunFrame();
	}

	public static void Komanda(string line) {
		// Splitting on single spaces means a doubled space adds an empty word, so click then fails
		// its length check.
		string[] w = line.Trim().Split(' ');
		ScreensControl sc = GameObject.Find("Screens").GetComponent<ScreensControl>();
		// open and escape are matched against the untrimmed line, unlike the click and energy
		// words.
		if (line == "open") {
			sc.EnableScreen(2);
			ShareScreen share = sc.screens[2].GetComponent<ShareScreen>();
			Texture t = share.sharePlaneMat.mainTexture;
			Console.WriteLine(t == null ? "picture none" : "picture " + t.width + "x" + t.height);
			foreach (Transform b in share.Buttons.Where(b => b.gameObject.activeInHierarchy)) Console.WriteLine(b.name + " " + b.position);
		} else if (w[0] == "click" && w.Length == 2) {
			Mis(w[1], true);
			Mis(w[1], false);
		} else if (line == "escape") {
			Input.keyUp = KeyCode.Escape;
			GameObject.RunFrame();
		} else if (w[0] == "energy" && w.Length == 2 && float.TryParse(w[1], CultureInfo.InvariantCulture, out float n)) {
			DugmeSoba d = GameObject.Find("DugmeSoba").GetComponent<DugmeSoba>();
			d.PodesiProgress(n);
			Console.WriteLine("energy " + d.energijaText.text + " warning " + d.crvenoSve.activeSelf + " particle " + d.particle.activeSelf
				+ " marker " + d.progressGame.localPosition + " colour " + d.bojaProgress1.color);
		} else {
			Console.WriteLine("unknown command " + line);
		}
		// Screens is looked up again so that a scene rebuilt during the command is read; with no
		// active screen, FindIndex gives -1.
		Console.WriteLine("screen " + Array.FindIndex(GameObject.Find("Screens").GetComponent<ScreensControl>().screens, s => s.activeSelf));
	}
}
