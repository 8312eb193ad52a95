/*
 * Abstract game info component base that adds no members to CoreMonoBehaviour.
 */
using UnityEngine;
[AddComponentMenu("Scripts/Core Classes/CoreGameInfo")]
public abstract class CoreGameInfo : CoreMonoBehaviour
{
	
}
