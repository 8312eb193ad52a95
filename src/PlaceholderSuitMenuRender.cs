/*
 * Draws an immediate-mode debug window for choosing, unlocking and levelling suits, fitting
 * attachments and picking programs. Every click is forwarded to the Menu_SuitSelection set through
 * SetSelectionCallbacker. Awake computes the window rectangle once as fractions of the screen.
 * OnGUI redraws the whole window on each GUI event, placing every control with RectByRectPct as
 * fractions of that rectangle. ButtonClicked receives a suit and a code that follows the button
 * labels: 0 for "Use", 1 for "unlock", 2 for "level up" and 3 for Close. GUI.enabled is narrowed
 * per control to grey out unusable options and is reset to true between sections.
 */
using UnityEngine;


public class PlaceholderSuitMenuRender : CoreMonoBehaviour
{
  /// <summary>
  /// Computed once in Awake from the screen size at that moment; a later screen resize does not
  /// change it.
  /// </summary>
  private Rect WindowRect;
  private bool WindowRectInit;

  private Menu_SuitSelection MenuToCallbackOnSelection;

  protected override void Awake()
  {
    base.Awake();

    // The flag keeps the rectangle from being recomputed once it has been set.
    if (!this.WindowRectInit)
    {
      WindowRect = UIHelpers.RectByScreenPct(0.125f, 0.075f, 0.85f, 0.85f);
      WindowRectInit = true;
    }

  }

  private void OnGUI()
  {
    this.InternalOnGUI();
  }


  /// <summary>
  /// Must be called before the window first draws, because every button handler and several labels
  /// dereference this reference without a null check.
  /// </summary>
  public void SetSelectionCallbacker(Menu_SuitSelection callbacker)
  {
    this.MenuToCallbackOnSelection = callbacker;
  }

  private void InternalOnGUI()
  {
    // Window id 1 with DrawSelectionMenuWindow as its content callback. The returned rectangle is
    // discarded, so the window always stays at WindowRect.
    GUI.Window(1, this.WindowRect, this.DrawSelectionMenuWindow, "Suit Selection");
  }

  /// <summary>
  /// Lays out a grid whose columns are stepX = 0.225 of the window wide and whose rows are stepY =
  /// 0.1 high. The window id parameter is not used.
  /// </summary>
  private void DrawSelectionMenuWindow(int id)
  {
    // Starting at X = 0.05, the four columns begin at 0.05, 0.275, 0.5 and 0.725, and the last one
    // ends at 0.95 of the window width.
    float stepY = 0.1f;
    float stepX = 0.225f;
    float X = 0.05f;
    float Y = 0.05f;
    if (GUI.Button(UIHelpers.RectByRectPct(X, Y, stepX, stepY, this.WindowRect), "Use Default"))
    {
      this.MenuToCallbackOnSelection.ButtonClicked(ESuitType.ST_Default, 0);
    }
    if (GUI.Button(UIHelpers.RectByRectPct(X, (Y + stepY), stepX, stepY, this.WindowRect), "Use Jugg"))
    {
      this.MenuToCallbackOnSelection.ButtonClicked(ESuitType.ST_Juggernaut, 0);
    }
    if (GUI.Button(UIHelpers.RectByRectPct(X, (Y + stepY * 2f), stepX, stepY, this.WindowRect), "Use Guardian"))
    {
      this.MenuToCallbackOnSelection.ButtonClicked(ESuitType.ST_Guardian, 0);
    }
    // Moves to the next column. Every column keeps the same row order: Default, Juggernaut,
    // Guardian.
    X = X + stepX; //New row/column

    if (GUI.Button(UIHelpers.RectByRectPct(X, Y, stepX, stepY, this.WindowRect), "unlock Default"))
    {
      this.MenuToCallbackOnSelection.ButtonClicked(ESuitType.ST_Default, 1);
    }
    if (GUI.Button(UIHelpers.RectByRectPct(X, (Y + stepY), stepX, stepY, this.WindowRect), "unlock Jugg"))
    {
      this.MenuToCallbackOnSelection.ButtonClicked(ESuitType.ST_Juggernaut, 1);
    }
    if (GUI.Button(UIHelpers.RectByRectPct(X, (Y + stepY * 2f), stepX, stepY, this.WindowRect), "unlock Guardian"))
    {
      this.MenuToCallbackOnSelection.ButtonClicked(ESuitType.ST_Guardian, 1);
    }
    X = X + stepX;

    if (GUI.Button(UIHelpers.RectByRectPct(X, Y, stepX, stepY, this.WindowRect), "level up Default"))
    {
      this.MenuToCallbackOnSelection.ButtonClicked(ESuitType.ST_Default, 2);
    }
    if (GUI.Button(UIHelpers.RectByRectPct(X, (Y + stepY), stepX, stepY, this.WindowRect), "level up Jugg"))
    {
      this.MenuToCallbackOnSelection.ButtonClicked(ESuitType.ST_Juggernaut, 2);
    }
    if (GUI.Button(UIHelpers.RectByRectPct(X, (Y + stepY * 2f), stepX, stepY, this.WindowRect), "level up Guardian"))
    {
      this.MenuToCallbackOnSelection.ButtonClicked(ESuitType.ST_Guardian, 2);
    }
    X = X + stepX;

    // The fourth column holds progress bars only for the Juggernaut and Guardian rows, aligned
    // with their buttons; the Default row of this column stays empty.
    NextSuitLevelPlayerSummary juggernautLev;
    HACK_SuitUnlockHelper.GetNextSuitLevelPlayerInfo(ESuitType.ST_Juggernaut, HACK_ProfileManagerSingleton.Instance, out juggernautLev);
    float pctToNextLevJugg = 0f;
    // The zero check avoids dividing by zero, and the fraction then stays 0. Example: 30 of 120
    // exp gives 0.25, so the green bar is 0.225 × 0.25 = 0.05625 of the window width.
    if (juggernautLev.TotalSuitTypeExpToNextLevel != 0)
    {
      pctToNextLevJugg = (float)juggernautLev.PlayerCurrentLevelSuitTypeExp / (float)juggernautLev.TotalSuitTypeExpToNextLevel;
    }
    float juggernautY = Y + stepY;
    Rect juggernautBackboard = UIHelpers.RectByRectPct(X, juggernautY, stepX, stepY, WindowRect);
    GUI.Box(juggernautBackboard, string.Empty);
    // The background colour is saved and restored so that the green tint applies only to the
    // progress box.
    Color oldJuggernautColor = GUI.backgroundColor;
    GUI.backgroundColor = Color.green;

    Rect juggernautProgress = UIHelpers.RectByRectPct(X, juggernautY, stepX * pctToNextLevJugg, stepY, WindowRect);
    GUI.Box(juggernautProgress, string.Empty);
    GUI.backgroundColor = oldJuggernautColor;
    // The level label is drawn last so it sits on top of both boxes.
    GUI.Label(juggernautBackboard, "Level " + juggernautLev.PlayerCurrentSuitLevel);



    NextSuitLevelPlayerSummary guardianLev;
    HACK_SuitUnlockHelper.GetNextSuitLevelPlayerInfo(ESuitType.ST_Guardian, HACK_ProfileManagerSingleton.Instance, out guardianLev);
    float pctToNextLevGuard = 0f;
    if (guardianLev.TotalSuitTypeExpToNextLevel != 0)
    {
      pctToNextLevGuard = (float)guardianLev.PlayerCurrentLevelSuitTypeExp / (float)guardianLev.TotalSuitTypeExpToNextLevel;
    }
    float guardianY = Y + stepY * 2f;
    Rect guardianBackboard = UIHelpers.RectByRectPct(X, guardianY, stepX, stepY, WindowRect);
    GUI.Box(guardianBackboard, string.Empty);
    Color oldGuardianColor = GUI.backgroundColor;
    GUI.backgroundColor = Color.green;

    Rect guardianProgress = UIHelpers.RectByRectPct(X, guardianY, stepX * pctToNextLevGuard, stepY, WindowRect);
    GUI.Box(guardianProgress, string.Empty);
    GUI.backgroundColor = oldGuardianColor;
    GUI.Label(guardianBackboard, "Level " + guardianLev.PlayerCurrentSuitLevel.ToString());



    //Attachment stuff:

    float dropDownY = 0.35f;
    float yPos = 0.4f;
    float buttonsYPos = 0.45f;
    float xPos = 0.1f;

    float staticStepX = stepX;
    SuitStaticData selData = this.MenuToCallbackOnSelection.GetStaticDataForCurrentSelectedSuit();


    //HELMET RANGE
    GUI.enabled = selData.HasHeadAttachmentSlot;
    GUI.Label(UIHelpers.RectByRectPct(xPos, dropDownY, staticStepX, stepY, WindowRect), "Head Attachment");
    GUI.Label(UIHelpers.RectByRectPct(xPos, yPos, staticStepX, stepY, this.WindowRect), this.MenuToCallbackOnSelection.GetAttachmentNameInSlot(EAttachmentSlotType.Head) );
    // The button is clickable only if the slot exists and the suit object accepts this attachment
    // for the current profile.
    GUI.enabled = selData.HasHeadAttachmentSlot && this.MenuToCallbackOnSelection.SuitObject.FittingHelper_CanUseAttachmentForSuit(EInventoryID.Attachment_Head_DetectionSlowdown, HACK_ProfileManagerSingleton.Instance);
    if (GUI.Button(UIHelpers.RectByRectPct(xPos, buttonsYPos, staticStepX, stepY, this.WindowRect), "Detection Slowdown"))
    {
      this.MenuToCallbackOnSelection.ButtonClickedSelectAttachment(EAttachmentSlotType.Head, EInventoryID.Attachment_Head_DetectionSlowdown);
    }

    GUI.enabled = selData.HasHeadAttachmentSlot && this.MenuToCallbackOnSelection.SuitObject.FittingHelper_CanUseAttachmentForSuit(EInventoryID.Attachment_Head_ComboMultiplier, HACK_ProfileManagerSingleton.Instance);
    if (GUI.Button(UIHelpers.RectByRectPct(xPos, buttonsYPos + stepY, staticStepX, stepY, this.WindowRect), "Combo Multiplier"))
    {
      this.MenuToCallbackOnSelection.ButtonClickedSelectAttachment(EAttachmentSlotType.Head, EInventoryID.Attachment_Head_ComboMultiplier);
    }

    // Remove is clickable only while something is fitted in the slot.
    GUI.enabled = selData.HasHeadAttachmentSlot && this.MenuToCallbackOnSelection.HasAttachmentInSlot(EAttachmentSlotType.Head);
    if (GUI.Button(UIHelpers.RectByRectPct(xPos, buttonsYPos + stepY * 2f, staticStepX, stepY, this.WindowRect), "Remove Attachment"))
    {
      this.MenuToCallbackOnSelection.ButtonClickedRemoveAttachmentFromSlot(EAttachmentSlotType.Head);
    }


    //SHOULDER RANGE
    xPos = 0.35f;
    GUI.enabled = selData.HasShoulderAttachmentSlot;
    GUI.Label(UIHelpers.RectByRectPct(xPos, dropDownY, staticStepX, stepY, WindowRect), "Shoulder Attachment");
    GUI.Label(UIHelpers.RectByRectPct(xPos, yPos, staticStepX, stepY, this.WindowRect), this.MenuToCallbackOnSelection.GetAttachmentNameInSlot(EAttachmentSlotType.Shoulder));
    GUI.enabled = selData.HasShoulderAttachmentSlot && this.MenuToCallbackOnSelection.SuitObject.FittingHelper_CanUseAttachmentForSuit(EInventoryID.Attachment_Shoulder_AlertJammer, HACK_ProfileManagerSingleton.Instance);
    if (GUI.Button(UIHelpers.RectByRectPct(xPos, buttonsYPos, staticStepX, stepY, this.WindowRect), "Alert Jammer"))
    {
      this.MenuToCallbackOnSelection.ButtonClickedSelectAttachment(EAttachmentSlotType.Shoulder, EInventoryID.Attachment_Shoulder_AlertJammer);
    }

    GUI.enabled = selData.HasShoulderAttachmentSlot && this.MenuToCallbackOnSelection.SuitObject.FittingHelper_CanUseAttachmentForSuit(EInventoryID.Attachment_Shoulder_TimeDisruptor, HACK_ProfileManagerSingleton.Instance);
    if (GUI.Button(UIHelpers.RectByRectPct(xPos, buttonsYPos + stepY, staticStepX, stepY, this.WindowRect), "Time Disruptor"))
    {
      this.MenuToCallbackOnSelection.ButtonClickedSelectAttachment(EAttachmentSlotType.Shoulder, EInventoryID.Attachment_Shoulder_TimeDisruptor);
    }

    GUI.enabled = selData.HasShoulderAttachmentSlot && this.MenuToCallbackOnSelection.HasAttachmentInSlot(EAttachmentSlotType.Shoulder);
    if (GUI.Button(UIHelpers.RectByRectPct(xPos, buttonsYPos + stepY * 2f, staticStepX, stepY, this.WindowRect), "Remove Attachment"))
    {
      this.MenuToCallbackOnSelection.ButtonClickedRemoveAttachmentFromSlot(EAttachmentSlotType.Shoulder);
    }


    //CHEST RANGE
    xPos = 0.6f;
    GUI.enabled = selData.HasChestAttachmentSlot;
    GUI.Label(UIHelpers.RectByRectPct(xPos, dropDownY, staticStepX, stepY, WindowRect), "Chest Attachment");
    GUI.Label(UIHelpers.RectByRectPct(xPos, yPos, staticStepX, stepY, this.WindowRect), this.MenuToCallbackOnSelection.GetAttachmentNameInSlot(EAttachmentSlotType.Chest));
    GUI.enabled = selData.HasChestAttachmentSlot && this.MenuToCallbackOnSelection.SuitObject.FittingHelper_CanUseAttachmentForSuit(EInventoryID.Attachment_Chest_CoreInfiltrator, HACK_ProfileManagerSingleton.Instance);
    if (GUI.Button(UIHelpers.RectByRectPct(xPos, buttonsYPos, staticStepX, stepY, this.WindowRect), "Core Infiltrator"))
    {
      this.MenuToCallbackOnSelection.ButtonClickedSelectAttachment(EAttachmentSlotType.Chest, EInventoryID.Attachment_Chest_CoreInfiltrator);
    }


    // The chest column has a single attachment button, so the row at buttonsYPos + stepY stays
    // empty and Remove lines up with the other columns.
    GUI.enabled = selData.HasChestAttachmentSlot && this.MenuToCallbackOnSelection.HasAttachmentInSlot(EAttachmentSlotType.Chest);
    if (GUI.Button(UIHelpers.RectByRectPct(xPos, buttonsYPos + stepY * 2f, staticStepX, stepY, this.WindowRect), "Remove Attachment"))
    {
      this.MenuToCallbackOnSelection.ButtonClickedRemoveAttachmentFromSlot(EAttachmentSlotType.Chest);
    }
    // Resets enabled so the program section below is not greyed out by the chest slot state.
    GUI.enabled = true;
    //Current Program:
    float curProgramY = 0.75f;
    float lslStepX = 0.025f;
    float programsStepX = 0.125f;
    string curProgramName = "None selected";
    bool hasProgram = false;
    // -1 marks "no program". The charge count is appended only when it is 0 or more, e.g. "name -
    // 3 charges"; an equipped program reporting a negative count shows its name alone.
    int charges = -1;
    if (this.MenuToCallbackOnSelection.HasProgramAttachmentEquipped())
    {
      hasProgram = true;
      curProgramName = this.MenuToCallbackOnSelection.GetProgramAttachmentName();
      charges = this.MenuToCallbackOnSelection.GetCurrentProgramChargeCount();
    }
    string finalName;
    if (charges >= 0)
    {
      finalName = curProgramName + " - " + charges + " charges";
    }
    else
    {
      finalName = curProgramName;
    }
    GUI.Label(UIHelpers.RectByRectPct(lslStepX, curProgramY, 0.3f, stepY, WindowRect), "Current Program:");
    GUI.Label(UIHelpers.RectByRectPct(lslStepX + 0.3f, curProgramY, 0.6f, stepY, WindowRect), finalName);

    // The program buttons row sits at y 0.795 with height 0.1, ending at 0.895, just above the
    // Close button at 0.9.
    curProgramY = 0.795f;
    if (GUI.Button(UIHelpers.RectByRectPct(lslStepX, curProgramY, programsStepX, stepY, WindowRect), "No Program"))
    {
      this.MenuToCallbackOnSelection.ButtonClickedRemoveProgramSelection();
    }

    // Each program button shifts right by 0.125. "No Program" is at 0.025, L1 at 0.15, L2 at
    // 0.275, L3 at 0.4, L4 at 0.525 and L5 at 0.65, and the debug button at 0.775 is 0.1875 wide,
    // so it ends at 0.9625.
    lslStepX += programsStepX;


    bool unlocked;
    int currentCharges;
    // Only the unlock flag is used here. It decides both the button text and whether the button
    // can be clicked.
    HACK_ProfileManagerSingleton.Instance.GetInventoryUnlockAndCharges(EInventoryID.Program_ElectricSpark, out unlocked, out currentCharges);
    string programString;
    if (unlocked)
    {
      programString = "Program L1";
    }
    else
    {
      programString = "Lock-Prog L1";
    }
    // A locked program is greyed out and labelled with the "Lock-Prog" prefix.
    GUI.enabled = unlocked;
    if (GUI.Button(UIHelpers.RectByRectPct(lslStepX, curProgramY, programsStepX, stepY, WindowRect), programString))
    {
      this.MenuToCallbackOnSelection.ButtonClickedProgramSelection(EInventoryID.Program_ElectricSpark);
    }
    GUI.enabled = true;

    lslStepX += programsStepX;
    HACK_ProfileManagerSingleton.Instance.GetInventoryUnlockAndCharges(EInventoryID.Program_ElectricBurst, out unlocked, out currentCharges);
    if (unlocked)
    {
      programString = "Program L2";
    }
    else
    {
      programString = "Lock-Prog L2";
    }
    GUI.enabled = unlocked;
    if (GUI.Button(UIHelpers.RectByRectPct(lslStepX, curProgramY, programsStepX, stepY, WindowRect), programString))
    {
      this.MenuToCallbackOnSelection.ButtonClickedProgramSelection(EInventoryID.Program_ElectricBurst);
    }
    GUI.enabled = true;

    lslStepX += programsStepX;

    HACK_ProfileManagerSingleton.Instance.GetInventoryUnlockAndCharges(EInventoryID.Program_PulseSpark, out unlocked, out currentCharges);
    if (unlocked)
    {
      programString = "Program L3";
    }
    else
    {
      programString = "Lock-Prog L3";
    }
    GUI.enabled = unlocked;
    if (GUI.Button(UIHelpers.RectByRectPct(lslStepX, curProgramY, programsStepX, stepY, WindowRect),programString))
    {
      this.MenuToCallbackOnSelection.ButtonClickedProgramSelection(EInventoryID.Program_PulseSpark);
    }
    GUI.enabled = true;

    lslStepX += programsStepX;

    HACK_ProfileManagerSingleton.Instance.GetInventoryUnlockAndCharges(EInventoryID.Program_ElectricStorm, out unlocked, out currentCharges);
    if (unlocked)
    {
      programString = "Program L4";
    }
    else
    {
      programString = "Lock-Prog L4";
    }
    GUI.enabled = unlocked;
    if (GUI.Button(UIHelpers.RectByRectPct(lslStepX, curProgramY, programsStepX, stepY, WindowRect), programString))
    {
      this.MenuToCallbackOnSelection.ButtonClickedProgramSelection(EInventoryID.Program_ElectricStorm);
    }
    GUI.enabled = true;

    lslStepX += programsStepX;

    HACK_ProfileManagerSingleton.Instance.GetInventoryUnlockAndCharges(EInventoryID.Program_PulseBurst, out unlocked, out currentCharges);
    if (unlocked)
    {
      programString = "Program L5";
    }
    else
    {
      programString = "Lock-Prog L5";
    }
    GUI.enabled = unlocked;
    if (GUI.Button(UIHelpers.RectByRectPct(lslStepX, curProgramY, programsStepX, stepY, WindowRect), programString))
    {
      this.MenuToCallbackOnSelection.ButtonClickedProgramSelection(EInventoryID.Program_PulseBurst);
    }
    GUI.enabled = true;

    lslStepX += programsStepX;
    // Adding charges is possible only while a program is equipped.
    GUI.enabled = hasProgram;
    if (GUI.Button(UIHelpers.RectByRectPct(lslStepX, curProgramY, 1.5f * programsStepX, stepY, WindowRect), "DEBUG:Add Charges"))
    {
      this.MenuToCallbackOnSelection.ButtonClickedAddChargeToSelectedProgram();
    }
    GUI.enabled = true;




    // The Close button is centred: x = 0.5 − 0.1125 = 0.3875, width 0.225, at y 0.9 with height
    // 0.08. It reports through ButtonClicked with code 3.
    if (GUI.Button(UIHelpers.RectByRectPct(0.5f - stepX * 0.5f, 0.9f, stepX, 0.08f, WindowRect), "Close"))
    {
      this.MenuToCallbackOnSelection.ButtonClicked(ESuitType.ST_Guardian, 3);
    }
  }


}
