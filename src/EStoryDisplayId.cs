/// <summary>
/// Story display points: the game intro, then before and after each mainframe boss.
/// </summary>
public enum EStoryDisplayId
{
	None,

	GameIntro,

	M1PreBoss,
	M1PostBoss,

	M2PreBoss,
	M2PostBoss,

	M3PreBoss,
	M3PostBoss
}
