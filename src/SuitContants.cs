/// <summary>
/// Suit levels start at 1, and 0 is reserved to mean no valid level.
/// </summary>
public class SuitContants
{
    //////////////////////////////////////////////////////////////////////////
    // Level constants

    // level > 0 is valid - 0 means invalid
    public static readonly uint SuitLevelInvalid    = 0;

}
