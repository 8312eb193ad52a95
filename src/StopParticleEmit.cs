/*
 * Turns off emission on this object's ParticleEmitter after a delay scheduled from Start.
 */
using UnityEngine;

public class StopParticleEmit : CoreMonoBehaviour {
	
	public float TimeBeforeStopEmit = 1f;
	
	protected override void Awake()
	{
		base.Awake();		
	}

	protected override void Start()
	{
		base.Start();
		// A delay of zero or less leaves emission on.
		if(TimeBeforeStopEmit > 0f)
		{
			Invoke("StopEmitForLocalParticleEmitter",TimeBeforeStopEmit);
		}
	}

	void StopEmitForLocalParticleEmitter() 
	{
		ParticleEmitter localPE = GetComponent<ParticleEmitter>();
		if (localPE != null)
			localPE.emit = false;
	}
}
