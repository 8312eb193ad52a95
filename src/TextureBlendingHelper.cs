/*
 * Cross-fades this object's background by driving the shader float "_Blend": 0 is the mainframe 1
 * look and 1 is the other end. Awake gives the renderer its own material copy and sets 0. Each
 * interp call starts a coroutine that moves the value to its end over interpTime seconds.
 */
using UnityEngine;
using System.Collections;

public class TextureBlendingHelper : CoreMonoBehaviour
{
    public Material Mainframe1Mat;
    public Material Mainframe2Mat;

    private Renderer MyRenderer = null;

    


    protected override void Awake()
    {
        base.Awake();

        this.MyRenderer = this.renderer;
        this.InitToMainframe1Background();
    }

    public void InitToMainframe1Background()
    {
        // Gives this renderer a private material so changing _Blend does not alter the shared
        // asset.
        this.MyRenderer.material = new Material(this.MyRenderer.material);
        this.MyRenderer.material.SetFloat("_Blend", 0.0f);
    }

    public void SetBackgroundForMainframe1Interp(float interpTime)
    {
        Debug.Log("BOOOm");
        this.StartCoroutine(this.InterpBackgroundAsBlend(true, interpTime));
    }

    public void SetBackgroundForMainframe2Interp(float interpTime)
    {
        Debug.Log("POOOOOW");
        this.StartCoroutine(this.InterpBackgroundAsBlend(false, interpTime));
    }

    /// <summary>
    /// Example: with interpTime 2, after 0.5 s alpha is 0.25 going toward mainframe 2 and 0.75
    /// going toward mainframe 1. With interpTime 0, the first frame divides by zero, Clamp01 yields
    /// 1, and the loop ends.
    /// </summary>
    protected IEnumerator InterpBackgroundAsBlend(bool goToMainframe1, float interpTime)
    {
        float startTime = Time.time;
        float passedTime = 0.0f;

        while (passedTime <= interpTime )
        {
            // Waiting one frame first means the value starts changing on the next frame.
            yield return null;

            passedTime = Time.time - startTime;
            float alpha = Mathf.Clamp01(passedTime / interpTime);
            if (goToMainframe1)
            {
                alpha = 1.0f - alpha;
            }

            this.MyRenderer.material.SetFloat("_Blend", alpha );
        }

        // The loop already ends on a clamped endpoint, so this matters mainly when interpTime is
        // negative and the loop never runs.
        if (goToMainframe1)
        {
            this.MyRenderer.material.SetFloat("_Blend", 0.0f);
        }
        else
        {
            this.MyRenderer.material.SetFloat("_Blend", 1.0f);
        }
    }
    
    /// <summary>
    /// Material.Lerp blends the colours and floats of the two materials into this renderer's
    /// material each frame; the shader itself is not swapped.
    /// </summary>
    protected IEnumerator InterpBackground( Material startMat, Material endMat, float interpTime)
    {
        float startTime = Time.time;
        float passedTime = 0.0f;

        Debug.Log("interp " + startMat.name + " to " + endMat);

        while( passedTime <= interpTime )
        {
            yield return null;

            passedTime = Time.time - startTime;
            float alpha = Mathf.Clamp01(passedTime / interpTime);
            Debug.Log("passed:" + passedTime + " alpha:" + alpha);
            this.MyRenderer.material.Lerp(startMat, endMat, alpha);
        }

        // Ensures the result ends exactly at endMat's values.
        this.MyRenderer.material.Lerp(startMat, endMat, 1.0f);
    }

}
