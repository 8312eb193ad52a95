/*
 * Plays AnimationClipSequence once, in list order, on this object's Animation. Update starts the
 * sequence on the first frame, and QueuedSequenceStarted keeps it from being queued again.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimTestQueued : CoreMonoBehaviour
{
	protected Animation				MyAnimation;
	
	public List<AnimationClip>		AnimationClipSequence = new List<AnimationClip>();
	public bool						CrossFadeBetweenClips;
	public float					CrossFadeTime = 0.3f;
	
	public bool						QueuedSequenceStarted;
	
	
	protected override void Awake()
	{
		base.Awake();
		
		if (MyAnimation == null)
		{
			MyAnimation = animation;
		
			// Autoplay and the default clip are cleared so that nothing plays before the queued
			// sequence starts.
			MyAnimation.playAutomatically = false;
			MyAnimation.clip = null;
		}
	}
	
	public void StartQueuedSequence()
	{
		bool	playbackstarted = false;
		
		foreach (AnimationClip curclip in AnimationClipSequence)
		{
			// The first clip uses PlayNow to interrupt whatever is playing. Every later clip uses
			// CompleteOthers, so it waits until the earlier ones finish; for clips A, B and C, A
			// plays, then B, then C.
			if (playbackstarted == false)
			{
				AnimationState	animState = null;
				
				if (CrossFadeBetweenClips)
				{
					animState = MyAnimation.CrossFadeQueued(curclip.name, CrossFadeTime, QueueMode.PlayNow);
				}
				else
				{
					animState = MyAnimation.PlayQueued(curclip.name, QueueMode.PlayNow);
				}
				
				animState.wrapMode = WrapMode.Default;
				
				playbackstarted = true;
			}
			else
			{
				AnimationState	animState = null;
				
				if (CrossFadeBetweenClips)
				{
					animState = MyAnimation.CrossFadeQueued(curclip.name, CrossFadeTime, QueueMode.CompleteOthers);
				}
				else
				{
					animState = MyAnimation.PlayQueued(curclip.name, QueueMode.CompleteOthers);
				}
				
				animState.wrapMode = WrapMode.Default;
			}
			
		}
		
		// This flag is set even when the list is empty, so an empty sequence is never retried.
		QueuedSequenceStarted = true;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (!QueuedSequenceStarted)
		{
			StartQueuedSequence();
		}
	}
}
