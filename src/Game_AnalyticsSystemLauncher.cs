/*
 * On Start, makes the analytics manager and its platform system exist.
 */
using UnityEngine;

public class Game_AnalyticsSystemLauncher : CoreMonoBehaviour
{

	protected override void Start ()
	{
		base.Start();

        ManagerAnalyticsSystem.GetManager();
	}
}
