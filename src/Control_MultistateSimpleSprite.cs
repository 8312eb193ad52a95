/*
 * Base for sprite controls: Awake caches the UITexture on the same GameObject and logs an error if
 * there is none.
 */
using UnityEngine;

public class Control_MultistateSimpleSprite : CoreMonoBehaviour
{
	protected UITexture TheNguiTexture;

	protected override void Awake()
	{
		base.Awake();
		
		TheNguiTexture = GetComponent<UITexture>();
		
		if(TheNguiTexture == null)
		{
			Debug.LogError("Failed to find UITexture for:" + GetType() + " on game object:" + gameObject.name);
		}
	}
}
