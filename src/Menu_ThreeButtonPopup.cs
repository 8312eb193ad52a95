using UnityEngine;
using System;

/// <summary>
/// Runtime instantiated "OK/YES/NO/CANCEL" confirmation menu.
/// 
/// <para>Usage examples:</para>
/// 
/// <para> - Displaying a yes/no menu.</para>
///   <code>
/// Menu_ThreeButtonPopup menu = HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsYesNo(
///         "newYesNoMenu",
///         "Menu Title",
///
///         "Do you want to do this?",
///
///         ButtonClickedForTest);
///   </code>
/// 
/// <para> - Displaying a 3 button menu with yes/no/later.</para>
/// <code>
/// Menu_ThreeButtonPopup menu = HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsYesLaterNo(
///         "newYesLaterNoMenu",
///         "Menu Title",
///
///         "Do you want to do this?",
///
///         ButtonClickedForTest);
/// </code>
/// 
/// <para> - Displaying an OK menu.</para>
/// <code>
/// Menu_ThreeButtonPopup menu = HACK_CreateThreeButtonPopup.CreateNewThreeButtonMenuAsOK(
///         "newOKMenu",
///         "Menu Title",
///
///         "Dialog Text",
///
///         ButtonClickedForTest);
/// </code>
/// </summary>
[AddComponentMenu("Shatter Crash/GUI Menu Scripts/Three Button Popup")]
public class Menu_ThreeButtonPopup : CoreMonoBehaviour {

    public GameObject Menu_Prefab;
    public GameObject Menu_Root;
    public UIPanel MyPanel;
    public UIPanel ScrollTextPanel;
    public UIButton Button_Left;
    public UILabel Button_Left_Label;
    public UIButton Button_Center;
    public UILabel Button_Center_Label;
    public UIButton Button_Right;
    public UILabel Button_Right_Label;
    public UILabel Label_MenuTitle;
    public UILabel Label_BodyText;

    /// <summary>
    /// The callback receives the menu, the clicked position, and the ThreeButtonType stored for
    /// that position.
    /// </summary>
    public delegate void ButtonClickDelegate(Menu_ThreeButtonPopup menu, EConfirmButtonType result, ThreeButtonType buttonTypeInfo);

    public bool CloseMenuOnSelection { get; set; }
    protected bool FirstTick; //used to move one part of menu to front
    protected bool VerifyIsTopMenuOnFirstTick = true;


    private ThreeButtonType LeftButtonType;
    private ThreeButtonType CenterButtonType;
    private ThreeButtonType RightButtonType;

    private ButtonClickDelegate ClickBroadcast;

    protected override void Awake()
    {
        base.Awake();
    }

	// Update is called once per frame
	void Update () 
    {
        
        //temporary hack related to ui animation, ngui animation bug.
        if (VerifyIsTopMenuOnFirstTick && !FirstTick)
        {
            // Set before the move so it runs only once. On that first frame the menu is moved to
            // the front again, using the depth current at that moment, which places it above
            // panels created since ShowMenu.
            FirstTick = true;
            NGUIHelpers.MovePanelHierarchyToFront(Menu_Root,UIPanel.nextUnusedDepth);
        }
	}



    void OnDestroy()
    {
        // Clearing listeners here stops a destroyed menu from keeping its callback targets
        // referenced.
        RemoveAllClickListeners();        
    }

    protected void CreateMenu()
    {
        //if we didn't already set our prefab from the outside object, just try to find it, otherwise we'll just use the one we already set
        if (Menu_Root == null)
        {
            // The prefab is looked up only when none was assigned, and the lookup needs a
            // MenuPrefabRefHolder in the scene.
            if (Menu_Prefab == null)
            {
                MenuPrefabRefHolder menuPrefabsrefHolder = FindObjectOfType(typeof(MenuPrefabRefHolder)) as MenuPrefabRefHolder;
                GameObject menuPrefab = null;
                if (menuPrefabsrefHolder.GetMenuPrefabForMenu(EMenuType.ThreeButtonPopup, out menuPrefab, true))//we can get the menu stored in an outside object (make it easier to move objects between scenes and maintiain prefab consistency)
                {
                    Menu_Prefab = menuPrefab;
                }
                else
                {
                    Debug.LogError("Failed to find menu prefab for menu type:" + EMenuType.ThreeButtonPopup);
                }
            }
            if (Menu_Prefab != null)
            {
                UIRoot gameObjectUIRoot = NGUIHelpers.GetFirstUIRoot();
                // The menu is placed under the first UIRoot. If no prefab was found, Menu_Root
                // stays null.
                Menu_Root = NGUITools.AddChild(gameObjectUIRoot.gameObject, Menu_Prefab);
            }
        }
    }

    protected void LinkToMenuElements()
    {
        GameObjRefHolder refHolder = Menu_Root.GetComponent<GameObjRefHolder>();
        MyPanel = Menu_Root.GetComponent<UIPanel>();
        ScrollTextPanel = refHolder.GetComponentFromRefGameObject<UIPanel>("panel.scroll.text");

        // References already set on the component are kept; only null ones are looked up by key in
        // the prefab's GameObjRefHolder.
        if (Label_MenuTitle == null)
            Label_MenuTitle = refHolder.GetComponentFromRefGameObject<UILabel>("label.title");
        if (Label_BodyText == null)
            Label_BodyText = refHolder.GetComponentFromRefGameObject<UILabel>("label.body");

        if (Button_Left == null)
            Button_Left = refHolder.GetComponentFromRefGameObject<UIButton>("button.left");
        if (Button_Left_Label == null)
            Button_Left_Label = refHolder.GetComponentFromRefGameObject<UILabel>("button.left.label");

        if (Button_Center == null)
            Button_Center = refHolder.GetComponentFromRefGameObject<UIButton>("button.center");
        if (Button_Center_Label == null)
            Button_Center_Label = refHolder.GetComponentFromRefGameObject<UILabel>("button.center.label");

        if (Button_Right == null)
            Button_Right = refHolder.GetComponentFromRefGameObject<UIButton>("button.right");
        if (Button_Right_Label == null)
            Button_Right_Label = refHolder.GetComponentFromRefGameObject<UILabel>("button.right.label");

    }

    /// <summary>
    /// Returns the parent game object that is the root of the menu. This is the object that can be deleted to close the menu
    /// </summary>
    /// <returns></returns>
    public GameObject GetMenuRoot()
    {
        return Menu_Root;
    }




    //ui callbacks

    public void OnClick_ButtonLeft()
    {
        // The callback runs before the menu is hidden, so it can still use the menu. With
        // CloseMenuOnSelection set, listeners are then cleared and both objects destroyed.
        CallClickBroadcast(this, EConfirmButtonType.Btn_Left, LeftButtonType); 

        if (CloseMenuOnSelection)
            HideMenu();
    }
    public void OnClick_ButtonCenter()
    {
        CallClickBroadcast(this, EConfirmButtonType.Btn_Center, CenterButtonType); 
        if (CloseMenuOnSelection)
            HideMenu();
    }
    public void OnClick_ButtonRight()
    {
        CallClickBroadcast(this, EConfirmButtonType.Btn_Right, RightButtonType); 
        if (CloseMenuOnSelection)
            HideMenu();
    }

    //menu api calls

    public void ShowMenu(string title,
                         string body,
                         ThreeButtonType leftBtn,
                         ThreeButtonType centerBtn,
                         ThreeButtonType rightBtn,
                         ButtonClickDelegate clickCallback,
                         bool closeOnSelection,
                         bool createClickEater)
    {
        // The depth is read before the menu is instantiated, so the move to front uses the depth
        // that was free before this popup's own panels existed.
        int nextDepth = UIPanel.nextUnusedDepth;
        if (Menu_Root == null)
        {
            
            CreateMenu();
            NGUITools.SetActive(Menu_Root, true);//just making sure everything inside root needs to stay active
        }

        // Bridge and element links must be in place before SetupControls and SetupClickEater,
        // which use the linked labels, buttons and Menu_Root.
        LinkToBridge();
        LinkToMenuElements();

        Debug.Log("nextDepth is:" + nextDepth + " new is:" + UIPanel.nextUnusedDepth );
        NGUIHelpers.MovePanelHierarchyToFront(Menu_Root,nextDepth);
        SetupControls(title, body, leftBtn.ButtonDisplayStr, centerBtn.ButtonDisplayStr, rightBtn.ButtonDisplayStr);
        // Listeners are added, not replaced. Calling ShowMenu again on the same component adds the
        // callback again, and it then fires once per registration on each click.
        SetupClickCallbackAndClose(clickCallback, closeOnSelection);
        SetupClickEater(createClickEater);
        LeftButtonType = leftBtn;
        CenterButtonType = centerBtn;
        RightButtonType = rightBtn;
    }

    public void HideMenu()
    {
        CloseAndRemoveMenu();
    }

    public void CloseAndRemoveMenu()
    {
        RemoveAllClickListeners();//be careful - will leak references if this isn't in a delegate broadcast

        // Unity defers Destroy to the end of the frame, so code later in the same frame still sees
        // both objects.
        GameObject.Destroy(Menu_Root);
        GameObject.Destroy(MyGameObject);
    }

	public void SetupControls(string title,
                              string body,
                              string leftBtnTxt,
                              string centerBtnTxt,
                              string rightBtnTxt
                              )
	{

        // A null title or body is shown as empty text.
        if (title == null)
            title = string.Empty;
        Label_MenuTitle.text = title;
        if (body == null)
            body = string.Empty;
        Label_BodyText.text = body;

        // Null or empty text hides the button; any other text shows it with that label.
        bool showBtn = !String.IsNullOrEmpty(leftBtnTxt);
        SetupButton(Button_Left, Button_Left_Label, leftBtnTxt, showBtn);
        showBtn = !String.IsNullOrEmpty(centerBtnTxt);
        SetupButton(Button_Center, Button_Center_Label, centerBtnTxt, showBtn);
        showBtn = !String.IsNullOrEmpty(rightBtnTxt);
        SetupButton(Button_Right, Button_Right_Label, rightBtnTxt, showBtn);
	}
    private void SetupButton(UIButton btn, UILabel btnLabel,string text, bool show)
    {
        if (text == null)
        {
            btnLabel.text = string.Empty;
        }
        else
        {
            btnLabel.text = text;
        }
        if (show)
            NGUITools.SetActive(btn.gameObject, true);
        else
            NGUITools.SetActive(btn.gameObject, false);

    }

    public void SetupClickCallbackAndClose(ButtonClickDelegate clickCallback, bool closeOnSelection)
    {
        if (clickCallback != null)
        {
            AddButtonClickListener(clickCallback);

        }

        CloseMenuOnSelection = closeOnSelection;
    }

    private void LinkToBridge()
    {
        GameObjRefHolder refHolder = Menu_Root.GetComponent<GameObjRefHolder>();

        Menu_ThreeButtonPopup_Bridge menuBridge = refHolder.GetComponentFromRefGameObject<Menu_ThreeButtonPopup_Bridge>("bridge.to.menu");
        menuBridge.MenuLogic = this;
    }

    /// <summary>
    /// When the ref holder or the click eater object is missing, only a warning is logged and the
    /// menu still shows.
    /// </summary>
    public void SetupClickEater(bool createClickEater)
    {
        GameObjRefHolder refHolder = Menu_Root.GetComponent<GameObjRefHolder>();
        if (refHolder != null)
        {
            GameObject clickEaterGO = null;
            refHolder.GetReferenceFromStringKey("menu.click.eater",ref clickEaterGO,true);
            if (clickEaterGO != null)
            {
                if (createClickEater)
                {
                    clickEaterGO.SetActive(true);
                }
                else
                {
                    clickEaterGO.SetActive(false);
                    Debug.Log("Disabing clickeater for menu!, extremely dangerous!");
                }
            }
            else
            {
                Debug.LogWarning("Failed to get click eater GO for three-button menu");
            }
            
        }
        else
        {
            Debug.LogWarning("Failed to get localRefHolder for menu:" + Menu_Root.name);
        }
    }

    /// <summary>
    /// Sets up the body text to allow for input, and set the UI input text to the previously created text.
    /// </summary>
    public void SetupBodyForTextInput()
    {
        // Each call adds another UIInput to the body label, so call it once per menu. The input
        // starts with the text already on the label.
        UIInput textInput = Label_BodyText.gameObject.AddComponent<UIInput>();
        textInput.label = Label_BodyText;
        textInput.value = Label_BodyText.text;
        // The collider lets the body label receive clicks so the input can be focused.
        NGUITools.AddWidgetCollider(Label_BodyText.gameObject, false);//makes this thing keyboard clickable
    }



    #region Button Callback Broadcast

    protected void CallClickBroadcast(Menu_ThreeButtonPopup menu, EConfirmButtonType result, ThreeButtonType buttonTypeInfo)
    {
        if (ClickBroadcast != null)
        {
            ClickBroadcast(menu, result, buttonTypeInfo);
        }
    }

    public void AddButtonClickListener(ButtonClickDelegate click)
    {
        ClickBroadcast += click;
    }

    public void RemoveButtonClickListener(ButtonClickDelegate click)
    {
        ClickBroadcast -= click;
    }

    public void RemoveAllClickListeners()
    {

        // Drops every listener, including ones other callers added through AddButtonClickListener.
        ClickBroadcast = null;
    }

    #endregion    
}
