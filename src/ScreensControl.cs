/*
 * Shows the screen at one index and hides the rest; an out-of-range index hides all of them.
 */
using UnityEngine;

public class ScreensControl : MonoBehaviour {
	public static int textureNum;
	public static bool nextImage;
	public GameObject[] screens;

	public void EnableScreen(int n){
		for(int i=0;i<screens.Length;i++){
			screens[i].SetActive(i==n);
		}
	}
}
