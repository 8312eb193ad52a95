/// <summary>
/// Win-condition base whose IsInitialized only reports the Setup flag that subclasses set.
/// </summary>
public abstract class GameWinConditionBase
{
    public bool Setup;

    protected GameWinConditionBase()
    {
        
    }

    public bool IsInitialized()
    {
        return Setup;
    }
}
