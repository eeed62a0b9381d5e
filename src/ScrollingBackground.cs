/*
 * Scrolls the background texture on this object's material in the TheGame scene, but only for
 * levels 51 to 60 and 91 to 100.
 */
using UnityEngine;
using System.Collections;

public class ScrollingBackground : MonoBehaviour
{
    public Renderer thisRenderer;
    public Material thisMat;
    private bool gotMaterial;
    private Vector2 uvOffset = Vector2.zero;
    int thisLevel;
    public Vector2 uvAnimationRateITB = new Vector2(1,0);
    public string textureNameITB = "_MainTex";

	// Use this for initialization
	void Start ()
    {
        thisRenderer = gameObject.renderer;
        thisLevel= PlayerPrefs.GetInt("level");
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Application.loadedLevelName == "TheGame")
        {
            if (!gotMaterial)
            {
                // WaitForIt reads the material after a 0.2 second delay; no offset is applied
                // until gotMaterial is set.
                StartCoroutine(WaitForIt());
            }
            
            if(thisLevel >= 51 && thisLevel <= 60 && gotMaterial)
            {
                uvOffset += uvAnimationRateITB * Time.deltaTime;
                thisMat.SetTextureOffset(textureNameITB, uvOffset);
            }
            if (thisLevel >= 91 && thisLevel <= 100 && gotMaterial)
            {
                // Levels 91 to 100 scroll the other way at twice the rate. With a rate of (1, 0)
                // and a 0.02 second frame, x moves by -0.04 per frame, against +0.02 for levels 51
                // to 60.
                uvOffset -= uvAnimationRateITB * Time.deltaTime * 2;
                thisMat.SetTextureOffset(textureNameITB, uvOffset);
            }
        }
	}
    IEnumerator WaitForIt()
    {
        yield return new WaitForSeconds(0.2f);
        // renderer.material gives this renderer its own material instance, so the offsets change
        // only this object.
        thisMat = thisRenderer.material;
        gotMaterial = true;
    }
}
