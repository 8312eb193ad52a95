/*
 * Holds the live timing state of one applied status effect, copying level and type from its
 * definition at construction.
 */
using UnityEngine;

[System.Serializable]
public class StatusEffectRuntimeContainer
{
	public StatusEffectDefinitionBase StaticData;
	
	public int TimeRefreshCounter = 0;
	public float TimeDuration = -1.0f;
	public float TimeApplied = -1.0f;
	public float TimeToRemove = -1.0f;
	
	public int Level = 0;
	
	public EStatusEffectType StatusEffectType= EStatusEffectType.None;
	
	public bool Active = false;
	protected bool Initialized = false;
	
	
	/// <summary>
	/// effectDefinition must be non-null. Example: a duration of 5 applied at time 10 gives
	/// TimeToRemove 15. Calling RefreshTimeDuration at time 13 moves it to 18.
	/// </summary>
	public StatusEffectRuntimeContainer( StatusEffectDefinitionBase effectDefinition, bool initiallyActive, float durationOverride )
	{
		StaticData = effectDefinition;
		TimeDuration = durationOverride;
		
		TimeApplied = Time.time;
		TimeToRemove = TimeApplied + TimeDuration;
		
		Level = StaticData.Level;
		StatusEffectType = StaticData.StatusEffectType;
		
		Active = initiallyActive;
		Initialized = true;
	}
	
	public void RefreshTimeDuration()
	{
		TimeRefreshCounter++;
		TimeToRemove = Time.time + TimeDuration;
	}
}
