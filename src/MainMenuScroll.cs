/*
 * Scrolls the background texture along x each frame, using the Inspector speed divided by 100 once
 * in Start and scaled by deltaTime.
 */
using UnityEngine;

public class MainMenuScroll : MonoBehaviour {
	
	public GameObject BG;
    private Material BGMat;

    public float Layer1Speed;

	void Start()
	{
        BGMat = BG.renderer.material;

        Layer1Speed = Layer1Speed / 100.0f;
		
	}
	
	void Update()
	{
        Vector2 MoveLeft = new Vector2(1f, 0);
        BGMat.mainTextureOffset = BGMat.mainTextureOffset - (MoveLeft * Layer1Speed * Time.deltaTime) * -1;



	}
}
