/*
 * Plays LoopingClip on this object's Animation in loop mode. It restarts the clip whenever a
 * different one is assigned, which it detects by comparing against the clip cached at the last
 * start.
 */
using UnityEngine;

public class AnimTestLooping : CoreMonoBehaviour
{
	protected Animation				MyAnimation;
	
	public AnimationClip			LoopingClip;
	protected AnimationClip			CachedLoopingClip;
	public bool						CrossFadeBetweenClips;
	public float					CrossFadeTime = 0.3f;
	
	protected override void Awake()
	{
		base.Awake();
		
		if (MyAnimation == null)
		{
			MyAnimation = animation;	
		}
	}
	
	public void StartLoopingClip()
	{
		if (CrossFadeBetweenClips)
		{
			MyAnimation.CrossFade(LoopingClip.name, CrossFadeTime);
		}
		else
		{
			MyAnimation.Play(LoopingClip.name);
		}
		
		MyAnimation.wrapMode = WrapMode.Loop;
		CachedLoopingClip = LoopingClip;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (LoopingClip != null)
		{
			// A null clip is ignored. Assigning a new clip makes it differ from CachedLoopingClip,
			// so it starts on the next frame.
			if (LoopingClip != CachedLoopingClip)
			{
				StartLoopingClip();
			}	
		}
	}
}
