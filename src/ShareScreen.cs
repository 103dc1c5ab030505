/*
 * Shows a finished coloring picture and a row of share buttons on a HUD camera, and routes taps on
 * those buttons to sharing, saving and scene changes. OnEnable finds helper objects by name, lays
 * out the buttons, loads the saved PNG onto the share material and starts ads. Update turns a
 * press and release on the same collider into a click, and ClickOn dispatches by object name. All
 * share calls use the one sharePath chosen in SetUpShareImage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

public class ShareScreen : MonoBehaviour
{
	public Camera HudCamera;
	public Material sharePlaneMat;
	public ScreensControl screenControl;
	private CommunicationColoringPages com;
	public DialogsControl dialogCon;
	private SoundControl soundCtrl;
	private Transform[] buttonsArray;
	public Transform[] Buttons;
	private int numberOfActiveButtons;
	/// <summary>
	/// Name of the collider hit when the mouse went down, compared on release so a click only
	/// counts when press and release land on the same object.
	/// </summary>
	string rez2dKamera = string.Empty;
	string sharePath=string.Empty, pressedButton=string.Empty;
	
	/*********************************************************************
						UNITY SYSTEM FUNCTIONS
	**********************************************************************/
	void OnDisable()
	{
		// Pairs with the TurnOnBanner call in OnEnable so the banner does not stay up after this
		// screen is left.
		if (com != null)
		{
			com.TurnOffBanner();
		}
	}

	void OnEnable()
	{
		if (GameObject.Find("Komunikacija") != null) GameObject.Find("Komunikacija").GetComponent<Komunikacija>().RazneFunkcije("ShareGalery2");

		PlayerPrefs.SetInt("EnergijaSobaIgra", 100);
		if (GameObject.Find("CommunicationColoringPages")!=null)
		{
			com=GameObject.Find("CommunicationColoringPages").GetComponent<CommunicationColoringPages>();
		}
		if(GameObject.Find("Sounds")!=null)
		{
			soundCtrl=GameObject.Find("Sounds").GetComponent<SoundControl>();
		}

		// Runs before the image is loaded, so the button row is sorted even if the saved picture
		// file is missing.
		AddButtonsToArray();
		SetUpShareImage();
		if (com != null)
		{
			com.InterstitialAds("MiniIgrica");
		}
		if (com != null)
		{
			com.TurnOnBanner();
		}
		
		if(GameObject.Find("brojacAchivement")!=null)
		{
			GameObject.Find("brojacAchivement").GetComponent<AchCounter>().ObojenaSlikaColoringBook();
		}	
	}
	
	void SetUpShareImage()
	{
		Texture2D sourceImage;
		if(!CommunicationColoringPages.smallScreen)
		{
			sourceImage = Resources.Load("ResourcesColoring/Images/"+ScreensControl.textureNum) as Texture2D;
		}
		else
		{
			sourceImage = Resources.Load("ResourcesColoring/Images/"+ScreensControl.textureNum) as Texture2D;
		}
		// The saved file is picked by the ImageNumForShare preference, for example 3 gives
		// persistentDataPath/Finished/Photo3.png, and that path is the one every share button
		// later sends out.
		int i = PlayerPrefs.GetInt("ImageNumForShare");
		sharePath = Application.persistentDataPath + "/Finished/Photo" + i + ".png";
		if(File.Exists(sharePath))
		{
			byte[] bytes = File.ReadAllBytes(sharePath);	
			// LoadImage swaps the loaded resource texture's pixels and size for the PNG's; when
			// the file is missing, the material keeps whatever texture it had before.
			sourceImage.LoadImage(bytes);
			sharePlaneMat.mainTexture = sourceImage;
		}
	}

	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{ 
			// While the Chartboost flag is set, Escape only asks Komunikacija to close it;
			// otherwise it goes back to screen 1 unless a dialog is open.
			if(Komunikacija.Chartboost)
			{
				if(GameObject.Find("Komunikacija")!=null) GameObject.Find("Komunikacija").SendMessage("SkloniChartboost");
			}
			else if(!DialogsControl.dialogActive)
			{
				screenControl.EnableScreen(1);
			}
		}

		if(Input.GetMouseButtonDown(0))
		{
			rez2dKamera=RaycastFunct2DCamera(Input.mousePosition);
			ButtonAnim(rez2dKamera, 0);
		}
		else if(Input.GetMouseButtonUp(0))
		{
			string rez2dKamera2=RaycastFunct2DCamera(Input.mousePosition);
			if(rez2dKamera==rez2dKamera2)
			{
				ClickOn(rez2dKamera2);
			}
			// Releases the animation on the object stored at press time (pressedButton), not on the
			// object under the pointer now.
			ButtonAnim(rez2dKamera, 1);
		}
	}

	void ClickOn(string boxName)
	{
		// A miss gives an empty name, which holds no "Button", so only real button hits play the
		// click sound.
		if(boxName.Contains("Button"))
		{
			if(soundCtrl!=null) soundCtrl.PustiZvuk(0);
		}
		
		if(boxName=="BackButton")
		{
			screenControl.EnableScreen(1);
		}
		else if(boxName=="HomeButton")
		{
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
		else if(boxName=="FaceShareButton")
		{
			if(GameObject.Find("Komunikacija")!=null) GameObject.Find("Komunikacija").SendMessage("LogujFlurryDogadjaj","bojankice_sharePhoto_"+ScreensControl.textureNum);
			if (com != null)
			{
				com.FaceImageShare(sharePath);
			}
			if(GameObject.Find("brojacAchivement")!=null)
			{
				GameObject.Find("brojacAchivement").GetComponent<AchCounter>().ShareSlikeBojanke();
			}
		}
		else if(boxName=="TwitterShareButton")
		{
			if(GameObject.Find("Komunikacija")!=null) GameObject.Find("Komunikacija").SendMessage("LogujFlurryDogadjaj","bojankice_sharePhoto_"+ScreensControl.textureNum);
			if (com != null)
			{
				com.TwitterImageShare(sharePath);
			}
			if(GameObject.Find("brojacAchivement")!=null)
			{
				GameObject.Find("brojacAchivement").GetComponent<AchCounter>().ShareSlikeBojanke();
			}
		}
		else if(boxName=="VKShareButton")
		{
			if(GameObject.Find("Komunikacija")!=null) GameObject.Find("Komunikacija").SendMessage("LogujFlurryDogadjaj","bojankice_sharePhoto_"+ScreensControl.textureNum);
			if (com != null)
			{
				com.VKImageShare(sharePath);
			}
			if(GameObject.Find("brojacAchivement")!=null)
			{
				GameObject.Find("brojacAchivement").GetComponent<AchCounter>().ShareSlikeBojanke();
			}
		}
		else if(boxName=="SaveShareButton")
		{
			// Unlike the share buttons, saving logs no analytics event but still counts toward the
			// share achievement.
			if (com != null)
			{
				com.SaveImage(sharePath);
			}
			if(GameObject.Find("brojacAchivement")!=null)
			{
				GameObject.Find("brojacAchivement").GetComponent<AchCounter>().ShareSlikeBojanke();
			}
		}
		else if(boxName=="InstagramButton")
		{
			if(GameObject.Find("Komunikacija")!=null) GameObject.Find("Komunikacija").SendMessage("LogujFlurryDogadjaj","bojankice_sharePhoto_"+ScreensControl.textureNum);
			if (com != null)
			{
				com.InstagramImageShare(sharePath);
			}
			if(GameObject.Find("brojacAchivement")!=null)
			{
				GameObject.Find("brojacAchivement").GetComponent<AchCounter>().ShareSlikeBojanke();
			}
		}
		else if(boxName=="DefaultShareButton")
		{
			if(GameObject.Find("Komunikacija")!=null) GameObject.Find("Komunikacija").SendMessage("LogujFlurryDogadjaj","bojankice_sharePhoto_"+ScreensControl.textureNum);
			if (com != null)
			{
				com.DefaultImageShare(sharePath);
			}
			if(GameObject.Find("brojacAchivement")!=null)
			{
				GameObject.Find("brojacAchivement").GetComponent<AchCounter>().ShareSlikeBojanke();
			}
		}
		else if(boxName=="NextButton")
		{
			// The static flag outlives the scene reload on the next line, letting the reloaded
			// scene tell a Next from a Home reload.
			ScreensControl.nextImage=true;
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
		else if(boxName=="SetAsRoomDecorButton")
		{
			if(GameObject.Find("brojacAchivement")!=null)
			{
				GameObject.Find("brojacAchivement").GetComponent<AchCounter>().SetAsRoomDecor();
			}
		}
	}	
		
	
	IEnumerator ShareSlikeStaroInstagram()
	{		
		string putanjaPrikazane = sharePath;
		// The copy goes to a .igo file named from the texture number and is made only once, yet
		// the share call below still gets the original PNG path.
		string konacna = Application.persistentDataPath + "/Photo0" + ScreensControl.textureNum + ".igo";
		if(!System.IO.File.Exists(konacna))
			System.IO.File.Copy(putanjaPrikazane,konacna);	
		yield return new WaitForSeconds(0.5f);
		
		if (com != null)
		{
			com.InstagramImageShare(putanjaPrikazane);
		}
	}
	
	void SetUpButtons()
	{
		float differenciaXPosition = 0;
		float startingXPosition = 0;
		float endingXPosition;
		
		if(Screen.width>Screen.height)
		{
			// In landscape the row spans a centered square as wide as the screen height: at
			// 1920x1080 screen x runs from 420 to 1500 before the change to world units.
			startingXPosition = HudCamera.ScreenToWorldPoint(new Vector3 (Screen.width/2-Screen.height/2, 0, 0)).x;
			endingXPosition = HudCamera.ScreenToWorldPoint(new Vector3 (Screen.width/2+Screen.height/2, 0, 0)).x;
		}
		else
		{
			startingXPosition = HudCamera.ScreenToWorldPoint(new Vector3 (0, 0, 0)).x+0.15f;
			endingXPosition = HudCamera.ScreenToWorldPoint(new Vector3 (Screen.width, 0, 0)).x-0.15f;
		}
			
		// Each button gets an equal slot and sits at its center; with 4 buttons they fall at 1/8,
		// 3/8, 5/8 and 7/8 of the span.
		differenciaXPosition = (endingXPosition - startingXPosition) / buttonsArray.Length;
		
		for (int i = 0; i < buttonsArray.Length; i++)
		{
			buttonsArray[i].transform.position = new Vector3(startingXPosition + differenciaXPosition/2 + i*differenciaXPosition,buttonsArray[i].transform.position.y ,buttonsArray[i].transform.position.z);
		}
	}
	
	void AddButtonsToArray()
	{
		for (int i = 0; i < Buttons.Length; i++)
		{
			// Every button is first moved to one spot; SetUpButtons later changes only x, so y of
			// -1.25 and z of 0 hold.
			Buttons[i].position=new Vector3(0, -1.25f,0);
			if(Buttons[i].gameObject.name.Equals("DefaultShareButton"))
			{
				Buttons[i].gameObject.SetActive(false);
			}
		}

		numberOfActiveButtons = 0;
		
		// Only the presence of each key counts, not its value, and Buttons slots 1, 2 and 3 are
		// tied to Facebook, Twitter and Instagram.
		if(PlayerPrefs.HasKey("ImaFacebook"))
		{
			numberOfActiveButtons += 1;
			Buttons[1].gameObject.SetActive(true);
		}
		else
		{
			Buttons[1].gameObject.SetActive(false);
		}
		if(PlayerPrefs.HasKey("ImaTwitter"))
		{
			numberOfActiveButtons += 1;
			Buttons[2].gameObject.SetActive(true);
		}
		else
		{
			Buttons[2].gameObject.SetActive(false);
		}
		if(PlayerPrefs.HasKey("ImaInstagram"))
		{
			numberOfActiveButtons += 1;
			Buttons[3].gameObject.SetActive(true);
		}
		else
		{
			Buttons[3].gameObject.SetActive(false);
		}

		// The two added slots are for buttons expected to stay active; with Facebook and Instagram
		// keys set, the array has 4 slots.
		numberOfActiveButtons += 2;
		
		buttonsArray = new Transform[numberOfActiveButtons];
		int counter = 0;
		// Fills the array in inspector order with every button active in the hierarchy, so the
		// on-screen order follows the Buttons list.
		for (int i = 0; i < Buttons.Length; i++)
		{
			if(Buttons[i].gameObject.activeInHierarchy)
			{
				buttonsArray[counter] = Buttons[i];
				counter += 1;
			}
		}
		SetUpButtons();
	}
	
	void ButtonAnim(string arg, int on)
	{
		if(on==0)
		{
			// The pressed name is kept so the release branch clears the same Animator, whatever is
			// under the pointer then.
			pressedButton=arg;
			if((GameObject.Find(pressedButton))!=null &&(GameObject.Find(pressedButton).GetComponent<Animator>())!=null)
			{
				GameObject.Find(pressedButton).GetComponent<Animator>().SetBool("buttonPressed", true);
			}
		}
		else
		{
			if((GameObject.Find(pressedButton))!=null &&(GameObject.Find(pressedButton).GetComponent<Animator>())!=null)
			{
				GameObject.Find(pressedButton).GetComponent<Animator>().SetBool("buttonPressed", false);
			}
		}
	}

	string RaycastFunct2DCamera(Vector3 tach)
	{
		RaycastHit hit;
		Ray ray;
		ray =HudCamera.ScreenPointToRay(tach+Vector3.forward*4.71f);	
		// The ray reaches 30 units, and while Chartboost is showing every hit reads as empty, so
		// no button responds under it.
		if (Physics.Raycast(ray, out hit, 30f) && !Komunikacija.Chartboost)
		{
			return hit.transform.name;
		}
		else
			return string.Empty;
	}
}
