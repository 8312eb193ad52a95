/*
 * Holds no fields; both hooks take an owning profile and only write a log line.
 */
using UnityEngine;
using JsonFx.Json;

public class PlayerStatsSaveData
{
	public void PostFactoryCreation(ProfileSaveData owningPSD)
	{
		Debug.Log("PlayerStatsSaveData.PostFactoryCreation");

	}
	public void PostLoadComplete(ProfileSaveData owningPSD)
	{
		Debug.Log("PlayerStatsSaveData.PostLoadComplete");

	}
}
