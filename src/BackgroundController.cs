/*
 * Scrolls four parallax background layers by shifting their material texture offsets in proportion
 * to how far this object moved since the last frame, and drifts a cloud layer sideways at a steady
 * rate. Start caches the materials, tints the second layer, scales the speeds and records the
 * starting position; Update then passes the current position to MoveBackgrounds every frame.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour {

    public GameObject BgLayer1;
    Material BgLayer1Mat;
    public float Layer1Speed;

    public GameObject BgLayer2;
    Material BgLayer2Mat;
    public float Layer2Speed;

    public GameObject BgLayer3;
    Material BgLayer3Mat;
    public float Layer3Speed;

    public GameObject BgLayer4;
    Material BgLayer4Mat;
    public float Layer4Speed;

    public GameObject BgClouds;
    Material BgLayerCloudsMat;
    public float ClodsSpeed;

    public Color myColor;

    Transform myPlayer;
    Vector2 lastPlayerPos;
    // Use this for initialization
	void Start () 
    {
        myPlayer = transform;

        BgLayer1Mat = BgLayer1.renderer.material;
        BgLayer2Mat = BgLayer2.renderer.material;
        BgLayer3Mat = BgLayer3.renderer.material;
        BgLayer4Mat = BgLayer4.renderer.material;
        BgLayerCloudsMat = BgClouds.renderer.material;

        // Must follow the material lookups, since it writes to BgLayer2Mat.
        ChangeBackgroundColor();
        // Inspector speeds are divided by 100 once here, so 5 becomes 0.05 texture units per world
        // unit moved.
        Layer1Speed = Layer1Speed / 100;
        Layer2Speed = Layer2Speed / 100;
        Layer3Speed = Layer3Speed / 100;
        Layer4Speed = Layer4Speed / 100;
        ClodsSpeed = ClodsSpeed / 100;

        lastPlayerPos = myPlayer.transform.position;
	}

    void Update()
    {
        MoveBackgrounds(myPlayer.transform.position);
    }

    public void MoveBackgrounds(Vector2 newPos)
    {
        Vector2 dPos = newPos - lastPlayerPos;
        lastPlayerPos = newPos;

        // The two minus signs cancel, so the offset grows by dPos times speed: a move of (2,0) at
        // speed 0.05 adds (0.1,0).
        BgLayer1Mat.mainTextureOffset = BgLayer1Mat.mainTextureOffset - dPos * Layer1Speed * -1;
        BgLayer2Mat.mainTextureOffset = BgLayer2Mat.mainTextureOffset - dPos * Layer2Speed * -1;
        BgLayer3Mat.mainTextureOffset = BgLayer3Mat.mainTextureOffset - dPos * Layer3Speed * -1;
        BgLayer4Mat.mainTextureOffset = BgLayer4Mat.mainTextureOffset - dPos * Layer4Speed * -1;


        // Clouds ignore player movement; their x offset increases by ClodsSpeed per second of
        // frame time.
        BgLayerCloudsMat.mainTextureOffset = BgLayerCloudsMat.mainTextureOffset - new Vector2(ClodsSpeed * Time.deltaTime * -1,0);
    }

    public void ChangeBackgroundColor()
    {
        BgLayer2Mat.SetColor("_Color",myColor);
    }
}
