using UnityEngine;

//Ok so, kind of ugly way of dealing with these suit types, you forgot how messy it was until now that you are a little
//better coder

[AddComponentMenu("Shatter Crash/GUI Controls/Inventory Suit Selection Sprite")]
public class Control_SuitSelectionSprite : Control_MultistateSimpleSprite
{
    /*******************************************************************
     * SINCE THIS THING EXTENDS Control_MultistateSimpleSprite we don't need to worry about linking the callback,
     * this could probably change later but for now anything extending the multistate sprite will have it's display
     * state changed via the public method SetNewDisplayState
     * we only need SetNewDisplayState for anything that isn't a multistate sprite done
     * ****************************************************************/

    //store textures for the various states
    public UnityEngine.Texture2D SuitUnlockedTex;
    public UnityEngine.Texture2D SuitLockedTex;
    public UnityEngine.Texture2D SuitSelectedTex;

    public ESuitType SuitTypeToRepresent; //which suit type does this sprite represent

    public enum ETextureStateToUse
    {
        none, unlocked, locked, selected
    }
    /// <summary>
    /// Starts as none, the first enum value, so Start can tell whether a display state was already
    /// set before it ran.
    /// </summary>
    protected ETextureStateToUse CurrentSpriteState;

    override protected void Start()
    {
        base.Start();
        // Falls back to the unlocked texture only when nothing has set a state yet. A state set
        // earlier, such as selected or locked, keeps its texture.
        if (CurrentSpriteState == ETextureStateToUse.none)
            this.TheNguiTexture.mainTexture = SuitUnlockedTex;
    }

    public void SetNewDisplayState(ETextureStateToUse newDisplayState)
    {
        switch (newDisplayState)
        {
            case ETextureStateToUse.unlocked:
                this.TheNguiTexture.mainTexture = SuitUnlockedTex;
                CurrentSpriteState = newDisplayState;
                break;
            case ETextureStateToUse.locked:
                this.TheNguiTexture.mainTexture = SuitLockedTex;
                CurrentSpriteState = newDisplayState;
                break;
            case ETextureStateToUse.selected:
                this.TheNguiTexture.mainTexture = SuitSelectedTex;
                CurrentSpriteState = newDisplayState;
                break;
            // none and any other value leave both the texture and CurrentSpriteState unchanged.
            default:
                break;
        }
    }

    public void NotifyEquippedSuitChanged(PlayerSuitTypeSetupInfo suitconfig, ProfileManager playerProfile)
    {
        // A null suitconfig is treated as this suit not being equipped.
        if (suitconfig != null && suitconfig.EquippedSuit == SuitTypeToRepresent)
        {
            SetNewDisplayState(ETextureStateToUse.selected);
        }
        else
        {
            ReturnToUnlockedOrLocked();
        }
    }
     
    protected void ReturnToUnlockedOrLocked()
    {
        ETextureStateToUse newState = ETextureStateToUse.locked;

        // The lock state is read from the profile singleton, not from the playerProfile passed to
        // NotifyEquippedSuitChanged.
        if (HACK_ProfileManagerSingleton.Instance.IsSuitTypeUnlocked(SuitTypeToRepresent))
        {
            newState = ETextureStateToUse.unlocked;
        }
        else
        {
            newState = ETextureStateToUse.locked;
        }

        SetNewDisplayState(newState);
    }
}
