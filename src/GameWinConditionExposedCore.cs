/// <summary>
/// Two concrete win conditions share the abstract exposed-core base: one stores a fixed X by Y area
/// size, which defaults to 4 by 4 until the constructor overwrites it, and the other stores a
/// fraction of the board. Each constructor sets Setup to true, and an out-of-range fraction such as
/// 0 or 1.5 only logs an error and is still stored.
/// </summary>
public abstract class GameWinConditionExposedCore : GameWinConditionBase
{
    protected GameWinConditionExposedCore()
    {

    }
}

public class GameWinConditionExposedCore_ContinuousArea_FixedSize : GameWinConditionExposedCore
{
    public readonly int BoardToExposeSizeX = 4;
    public readonly int BoardToExposeSizeY = 4;

    public GameWinConditionExposedCore_ContinuousArea_FixedSize(int xSizeToExpose, int ySizeToExpose)
    {
        BoardToExposeSizeX = xSizeToExpose;
        BoardToExposeSizeY = ySizeToExpose;
        Setup = true;
    }
}

public class GameWinConditionExposedCore_NonContinuous_PercentageAmount : GameWinConditionExposedCore
{
    public readonly float BoardToExposePct = 0.20f;

    public GameWinConditionExposedCore_NonContinuous_PercentageAmount(float pctToExpose)
    {
        if (pctToExpose <= 0 || pctToExpose > 1.0f)
        {
            UnityEngine.Debug.LogError("pctToExpose is outside acceptable range:" + pctToExpose);
        }
        BoardToExposePct = pctToExpose;
        Setup = true;
    }
}
