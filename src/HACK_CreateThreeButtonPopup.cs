/*
 * Static factory methods that build a popup at runtime. Each one creates a fresh GameObject that
 * carries a Menu_ThreeButtonPopup component, calls ShowMenu with a title, body text, three button
 * descriptors and a click callback, and returns the component. The preset variants differ only in
 * which slots get a label and a predefined type. A slot passed as a default ThreeButtonType has a
 * null display string, which SetupControls treats as a hidden button. All variants share a static
 * counter that names objects when the caller supplies no name.
 */
using System;
using UnityEngine;

/// <summary>
/// Describes one popup button: the text shown on it and a predefined type that is handed back to
/// the click callback, so a handler can identify the choice without depending on slot position. A
/// default instance has a null string and a default-valued type.
/// </summary>
public struct ThreeButtonType
{
    public string ButtonDisplayStr;
    public EPredefinedButtonType PredefinedButtonType;

    public ThreeButtonType(string btnDisplayStr, EPredefinedButtonType predefinedType)
    {
        ButtonDisplayStr = btnDisplayStr;
        PredefinedButtonType = predefinedType;
    }
}


/// <summary>
/// Helper for creating a 3 button popup menu.
/// 
/// <para>Examples of use:</para>
/// 
/// <para> - Displaying a yes/no menu.</para>
///   <code>
/// Menu_ClassName_Here menu = HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsYesNo(
///         "newYesNoMenu",
///         "Menu Title",
///
///         "Do you want to do this?",
///
///         ButtonClickedForTest);
///   </code>
/// <para> - Displaying a 3 button menu with yes/no/later.</para>
/// <code>
/// Menu_ClassName_Here menu = HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsYesLaterNo(
///         "newYesLaterNoMenu",
///         "Menu Title",
///
///         "Do you want to do this?",
///
///         ButtonClickedForTest);
/// </code>
/// <para> - Displaying an OK menu.</para>
/// <code>
/// Menu_ClassName_Here menu = HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsOK(
///         "newOKMenu",
///         "Menu Title",
///
///         "Dialog Text",
///
///         ButtonClickedForTest);
/// </code>
/// </summary>
public class HACK_CreateThreeButtonPopup
{
    /// <summary>
    /// Incremented on every menu creation, even when a name was supplied, so generated names are
    /// distinct from each other but not consecutive.
    /// </summary>
    static int counter = 0;

    /// <summary>
    /// Creates new game object and instantiates three button popup component at runtime
    /// </summary>
    /// <returns></returns>
    public static Menu_ThreeButtonPopup CreateNewThreeButtonMenu(string newGameObjectName,
                                               string title,
                                               string body,
                                               string leftBtnTxt,
                                               string centerBtnTxt,
                                               string rightBtnTxt,
                                               Menu_ThreeButtonPopup.ButtonClickDelegate clickCallback,
                                               bool closeOnSelection)
    {
        GameObject newMenu = CreateNewGameObjectForMenu(newGameObjectName);
        Menu_ThreeButtonPopup threeBtnMenu = newMenu.GetComponent<Menu_ThreeButtonPopup>();

        // The generic variant always turns the click eater on and has no parameter to disable it.
        // All three slots get the Undefined type, so callbacks must use the EConfirmButtonType
        // position to tell the buttons apart.
        bool createClickEater = true;
        // A null or empty button text hides that button; for example, passing null for
        // centerBtnTxt gives a two-button popup.
        threeBtnMenu.ShowMenu(title,
                              body,
                              new ThreeButtonType(leftBtnTxt, EPredefinedButtonType.Undefined),
                              new ThreeButtonType(centerBtnTxt,EPredefinedButtonType.Undefined),
                              new ThreeButtonType(rightBtnTxt,EPredefinedButtonType.Undefined),
                              clickCallback,
                              closeOnSelection,
                              createClickEater);

        return threeBtnMenu;
    }

    /// <summary>
    /// Creates new yes/no menu.
    /// </summary>
    /// <returns></returns>
    public static Menu_ThreeButtonPopup CreateNewThreeButtonMenuAsYesNo(string newGameObjectName,string title,string body,
        Menu_ThreeButtonPopup.ButtonClickDelegate clickCallback, bool closeOnSelection, bool createClickEater = true)
    {
        GameObject newMenu = CreateNewGameObjectForMenu(newGameObjectName);
        Menu_ThreeButtonPopup threeBtnMenu = newMenu.GetComponent<Menu_ThreeButtonPopup>();


        // The centre slot is a default ThreeButtonType whose null text hides the centre button,
        // which leaves YES on the left and NO on the right.
        threeBtnMenu.ShowMenu(title,
                              body,
                              new ThreeButtonType("YES", EPredefinedButtonType.Btn_Yes),
                              new ThreeButtonType(),
                              new ThreeButtonType("NO", EPredefinedButtonType.Btn_No),
                              clickCallback,
                              closeOnSelection,
                              createClickEater);

        return threeBtnMenu;
    }

    /// <summary>
    /// Creates new YES/LATER/NO menu
    /// </summary>
    /// <returns></returns>
    public static Menu_ThreeButtonPopup CreateNewThreeButtonMenuAsYesLaterNo(string newGameObjectName, string title, string body,
        Menu_ThreeButtonPopup.ButtonClickDelegate clickCallback, bool closeOnSelection, bool createClickEater = true)
    {
        GameObject newMenu = CreateNewGameObjectForMenu(newGameObjectName);
        Menu_ThreeButtonPopup threeBtnMenu = newMenu.GetComponent<Menu_ThreeButtonPopup>();


        // All three slots are labelled, so the callback can receive Btn_Yes, Btn_Later or Btn_No
        // as the predefined type.
        threeBtnMenu.ShowMenu(title,
                              body,
                              new ThreeButtonType("YES", EPredefinedButtonType.Btn_Yes),
                              new ThreeButtonType("LATER", EPredefinedButtonType.Btn_Later),
                              new ThreeButtonType("NO", EPredefinedButtonType.Btn_No),
                              clickCallback,
                              closeOnSelection,
                              createClickEater);

        return threeBtnMenu;
    }

    /// <summary>
    /// Creates new "OK" menu
    /// </summary>
    /// <returns></returns>
    public static Menu_ThreeButtonPopup CreateNewThreeButtonMenuAsOK(string newGameObjectName, string title, string body,
        Menu_ThreeButtonPopup.ButtonClickDelegate clickCallback, bool closeOnSelection, bool createClickEater)
    {
        // Unlike the yes/no variants, createClickEater has no default here, so callers must pass
        // it explicitly.
        GameObject newMenu = CreateNewGameObjectForMenu(newGameObjectName);
        Menu_ThreeButtonPopup threeBtnMenu = newMenu.GetComponent<Menu_ThreeButtonPopup>();


        // Only the centre slot is labelled, so the single OK button sits in the middle while the
        // default-valued outer slots stay hidden.
        threeBtnMenu.ShowMenu(title,
                              body,
                              new ThreeButtonType(),
                              new ThreeButtonType("OK", EPredefinedButtonType.Btn_Ok),
                              new ThreeButtonType(),
                              clickCallback,
                              closeOnSelection,
                              createClickEater);

        return threeBtnMenu;
    }

    /// <summary>
    /// Creates three button menu with body text set up as input
    /// </summary>
    public static Menu_ThreeButtonPopup CreateNewSocialMediaPostYesNo(string newGameObjectName, string title, string initialBody,
        Menu_ThreeButtonPopup.ButtonClickDelegate clickCallback,
        bool closeOnSelection, bool createClickEater = true)
    {
        GameObject newMenu = CreateNewGameObjectForMenu(newGameObjectName);
        Menu_ThreeButtonPopup socialMenu = newMenu.GetComponent<Menu_ThreeButtonPopup>();

        socialMenu.ShowMenu(title,
                      initialBody,
                      new ThreeButtonType("YES", EPredefinedButtonType.Btn_Yes),
                      new ThreeButtonType(),
                      new ThreeButtonType("NO", EPredefinedButtonType.Btn_No),
                      clickCallback,
                      closeOnSelection,
                      createClickEater);

        // Must run after ShowMenu, because it needs Label_BodyText already linked and already
        // holding initialBody, which becomes the input's starting value.
        socialMenu.SetupBodyForTextInput();

        return socialMenu;
    }

    /// <summary>
    /// The component is attached when the object is constructed, which is why callers can fetch it
    /// with GetComponent straight away. A null or empty name falls back to a counter-based one; for
    /// example, after four earlier creations an unnamed fifth menu is called ThreeButtonMenu_5.
    /// </summary>
    static private GameObject CreateNewGameObjectForMenu(string newGameObjectName)
    {
        counter++;
        if (String.IsNullOrEmpty(newGameObjectName))
            newGameObjectName = string.Format("ThreeButtonMenu_{0}", counter);

        GameObject newMenu = new GameObject(newGameObjectName, typeof(Menu_ThreeButtonPopup));
        return newMenu;
    }    
    
}
