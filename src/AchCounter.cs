using UnityEngine;

// Counts each event that achievements are made of under its own PlayerPrefs key.
public class AchCounter : MonoBehaviour {
	public void ObojenaSlikaColoringBook(){ Broji("ObojenaSlikaColoringBook"); }
	public void ShareSlikeBojanke(){ Broji("ShareSlikeBojanke"); }
	public void SetAsRoomDecor(){ Broji("SetAsRoomDecor"); }

	void Broji(string kljuc){
		PlayerPrefs.SetInt(kljuc, PlayerPrefs.GetInt(kljuc)+1);
	}
}
