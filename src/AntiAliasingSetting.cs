/*
 * At Start, looks up a shader by name and logs its maximumLOD and the current
 * QualitySettings.antiAliasing value; it changes no settings.
 */
using UnityEngine;

public class AntiAliasingSetting : CoreMonoBehaviour
{

	protected override void Start()
	{
		Shader	sphereShader = Shader.Find("SYRATOR/SexyTimeSurface Illum Specular");
		
		Debug.Log("Sphere shader LOD is " + sphereShader.maximumLOD);
		
		Debug.Log("QualitySettings.antiAliasing set to:" + QualitySettings.antiAliasing);
	}
	
}
