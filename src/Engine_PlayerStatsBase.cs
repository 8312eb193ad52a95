using UnityEngine;
/// <summary>
/// Stats and what the do
/// 
/// defines any methods necessary for the collection and display of a players stats
/// 
/// Responsibilities:
/// **keeps track of player stats
/// **called by the HUD when it needs to display player stats
/// **updates leaderboards
/// </summary>
public abstract class Engine_PlayerStatsBase : Engine_StatsBase
{
}
