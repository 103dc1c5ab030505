/*
 * Shows an energy percentage on a bar: it caps the value at 100, swaps the particle for a red
 * overlay below 3, updates the label, tints both bar sprites from a gradient and slides the bar
 * vertically.
 */
using UnityEngine;
using UnityEngine.UI;

public class DugmeSoba : MonoBehaviour {
	public TextMesh energijaText;
	public GameObject particle;
	public GameObject crvenoSve;
    public Gradient gradColor;
    public Transform progressGame;
    public SpriteRenderer bojaProgress1, bojaProgress2;
	// Use this for initialization
	void Start () {
	
	}
	public void PodesiProgress(float prog){
		if(prog>100){prog=100;}

		if(prog<3){
			if(!crvenoSve.activeInHierarchy){
				crvenoSve.SetActive(true);
				particle.SetActive(false);
			}
		}else{
			if(crvenoSve.activeInHierarchy){
				// The overlay is switched off through its UgasiSe message handler rather than
				// SetActive.
				crvenoSve.SendMessage("UgasiSe");
				particle.SetActive(true);
			}
		}
		int procenat=Mathf.RoundToInt(prog);
		// Rewrites the label only when the rounded text changes.
		if(energijaText.text!=procenat.ToString()+"%"){
			energijaText.text=procenat.ToString()+"%";
		}
        float yVec= 0.00768f * prog - 0.836f;

		bojaProgress1.color = gradColor.Evaluate(prog/100);
        bojaProgress2.color = gradColor.Evaluate(prog / 100);
        // Final y runs linearly from about -0.768 at 0 to about 0 at 100.
        progressGame.localPosition = new Vector3(0, yVec + 0.06807563f,0);
    }
}
