using UnityEngine;

//adapted from http://wiki.unity3d.com/index.php/Panning_Texture

//Simple panning will pan a texture by a given amount. It also provides a tiling option.
//Currently tiling is not supported in all directions, as Z would require a tiled 3D texture, and standard Unity
//assets pipeline doesn't support this, so currently just tiling in X direction is supported.
[AddComponentMenu("Shatter Crash/Textures/Simple Panning")]
public class SimplePanning : MonoBehaviour
{
    public Material MyMaterialToPan;

    protected float xOffset = 0;
    protected float yOffset = 0;

    public float PanSpeedX = 0;
    public float PanSpeedY = 0;

    //Tiling in X is specified here, negative values don't make sense in this context
    public float TilingX { get; set; }

    //Whether or not the texture should pan or not
    public bool IsPanning = true;


    void Awake()
    {
        // Set in Awake because Unity does not serialize properties, so the inspector cannot supply
        // this value.
        TilingX = 1.0f;
    }

	// Use this for initialization
	void Start () 
    {
        if (MyMaterialToPan == null && renderer != null)
        {
            // Reading renderer.material makes a per-object copy of the material, so panning leaves
            // other users of the shared material unchanged.
            MyMaterialToPan = renderer.material;
        }

	}
	
	// Update is called once per frame
	void Update () 
    {
        if (MyMaterialToPan != null)
        {
            if (IsPanning)
            {
                xOffset += Time.deltaTime * PanSpeedX;
                yOffset += Time.deltaTime * PanSpeedY;

                //X offset Valid cases
                if (xOffset > 1)
                {
                    xOffset--;
                }

                if (xOffset < -1)
                {
                    xOffset++;
                }

                //Y offset Valid Cases
                if (yOffset > 1)
                {
                    yOffset--;
                }
                else if (yOffset < -1)
                {
                    yOffset++;
                }

                MyMaterialToPan.mainTextureOffset = new Vector2(xOffset, yOffset);
            }

            //Texture Scale Changes

            if( (MyMaterialToPan.mainTextureScale.x != TilingX))
            {
                MyMaterialToPan.mainTextureScale = new Vector2(TilingX, 1f);
            }
        }     
	}
}
