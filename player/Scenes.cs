using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

// What each scene would hold that the game's code cannot create itself: its root objects, their components and
// the inspector fields the code reads. Objects are built inactive and woken together, as a loaded scene is.
public static class Scenes
{
    public static readonly Dictionary<string, Action> Setups = new Dictionary<string, Action>
    {
        { GamePlayer.AppIntroScene, AppIntro },
        { "NGUI_StanStoryIntro", () => Story(EStoryDisplayId.GameIntro) },
        { "NGUI_StanStoryM1PreBoss", () => Story(EStoryDisplayId.M1PreBoss) },
        { "NGUI_StanStoryM1PostBoss", () => Story(EStoryDisplayId.M1PostBoss) },
        { "NGUI_StanStoryM2PreBoss", () => Story(EStoryDisplayId.M2PreBoss) },
        { "NGUI_StanStoryM2PostBoss", () => Story(EStoryDisplayId.M2PostBoss) },
        { "NGUI_StanStoryM3PreBoss", () => Story(EStoryDisplayId.M3PreBoss) },
        { "NGUI_StanStoryM3PostBoss", () => Story(EStoryDisplayId.M3PostBoss) },
        { "LoadToMainframeSelectionScene", () => LoadingScene("MainframeSelectionScene") },
        { "LoadToAccessNodeLevel", () => LoadingScene("AccessNodeLevel") },
        { "MainframeSelectionScene", Map },
        { "AccessNodeLevel", AccessNodeLevel },
        { "BoardEditor", BoardEditor },
    };

    private static readonly List<GameObject> Roots = new List<GameObject>();

    public static void Setup(string scene)
    {
        Action setup;
        if (!Setups.TryGetValue(scene, out setup))
        {
            Debug.Log("Player: the scene " + scene + " is not one the player sets up");
            return;
        }
        Roots.Clear();
        setup();
        foreach (GameObject root in Roots)
        {
            root.SetActive(true);
        }
    }

    // A root object, asleep until the whole scene is built.
    public static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        Roots.Add(go);
        return go;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    // What a scene with menus holds (the map and the game): the NGUI root with its camera, the list of the menu
    // views (Resources "Menus/" and the menu type) and the particle prefabs.
    public static void MenuRoot()
    {
        GameObject uiRoot = Root("UI Root");
        uiRoot.AddComponent<UIRoot>();
        GameObject camera = Child(uiRoot, "Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        MenuPrefabRefHolder menus = Root("MenuPrefabs").AddComponent<MenuPrefabRefHolder>();
        foreach (EMenuType type in Enum.GetValues(typeof(EMenuType)))
        {
            MenuPrefabRefHolder.MenuPrefabRefContainer entry = new MenuPrefabRefHolder.MenuPrefabRefContainer();
            entry.MenuIdentifier = type;
            entry.MenuPrefabString = "Menus/" + type;
            menus.MenuPrefabHolderList.Add(entry);
        }
        Roots.Add((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Particles/ParticleFactory")));
    }

    // The game on a board: the object that runs it (game manager, board controller and viewer, HUD, sounds, debug menu) and
    // carries the main camera, the loaders of the boss and of Stan's suit with their animation controllers, Stan's camera
    // and state machine, the game's menus, and in the editor the board info display (an editor-only object).
    private static void AccessNodeLevel()
    {
        MenuRoot();
        GameObject boss = Root("BossLoader");
        BossFactory bossLoader = boss.AddComponent<BossFactory>();
        bossLoader.BossRefHolderPrefab = Resources.Load<BossPrefabReferenceHolder>("Bosses/BossPrefabRefHolder");
        bossLoader.LocationToPlace = Child(boss, "Location");
        bossLoader.AnimationControllerToLink = boss.AddComponent<BoardEventAnimationController>();
        GameObject stan = Root("StanLoader");
        StanSuitFactory stanLoader = stan.AddComponent<StanSuitFactory>();
        stanLoader.SuitRefHolderPrefab = Resources.Load<SuitPrefabReferenceHolder>("StanSuits/SuitPrefabRefHolder");
        stanLoader.LocationToPlace = Child(stan, "Location");
        stanLoader.AnimationControllerToLink = stan.AddComponent<BoardEventAnimationController>();
        SuitVisualAttachmentFactory attachmentLoader = stan.AddComponent<SuitVisualAttachmentFactory>();
        attachmentLoader.AssetRefHolderPrefab = Resources.Load<SuitAttachmentPrefabReferenceHolder>("SuitAttachments/SuitAttachmentPrefabRefHolder");
        GameObject stanCamera = Child(stan, "StanCamera");
        stanCamera.AddComponent<Camera>();
        Fsm stanFsm = stan.AddComponent<PlayMakerFSM>().Fsm;
        stanFsm.States.Add(CameraDepthState("AtOriginalPosition", stanCamera, -1f, "MoveStanToFrontAndCenter", "FrontAndCenter"));
        stanFsm.States.Add(CameraDepthState("FrontAndCenter", stanCamera, 1f, "MoveStanBackToOriginalPosition", "AtOriginalPosition"));

        GameObject game = Root("Game");
        GameObject camera = Child(game, "Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        game.transform.position = new Vector3(0f, 0f, -5f);
        game.AddComponent<AudioSource>();
        GameManagerStandard manager = game.AddComponent<GameManagerStandard>();
        manager.BossLoader = bossLoader;
        manager.StanSuitLoader = stanLoader;
        manager.StanSuitAttachmentLoader = attachmentLoader;
        manager.TutorialHelper = game.AddComponent<TutorialDisplayHelper>();
        game.AddComponent<BoardViewerPrototype>();
        game.AddComponent<BoardControllerPrototype>();
        game.AddComponent<Game_HUD_Standard>().Menu_Prefab = Resources.Load<GameObject>("Menus/GameHUD");
        game.AddComponent<GameOnSoundManager>();
        game.AddComponent<ShapeProxyOcclusionCulling>();
        game.AddComponent<GameStandardDebugMenu>();
        EditorOnlyTool<DisplayBoardInfo>();
        EditorOnlyTool<DebugRewardComplexPanelHelper>();

        GameObject menus = Root("Menus");
        menus.AddComponent<Menu_StandardPause>();
        menus.AddComponent<Menu_PlayerOptionsAndSettings>();
        menus.AddComponent<Menu_GameOverFailure>();
        menus.AddComponent<Menu_GameOverWinSummary>();
        menus.AddComponent<RewardPresentationManager>().RewardInfoMenuComplex = menus.AddComponent<Menu_RewardPopupComplex>();
    }

    // The board editor (editor only): the object with the editor's controller and GUI and the board viewer, carrying the
    // main camera, orthographic as the GUI's zoom takes it.
    private static void BoardEditor()
    {
        GameObject editor = Root("BoardEditor");
        GameObject camera = Child(editor, "Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographic = true;
        editor.transform.position = new Vector3(0f, 0f, -5f);
        editor.AddComponent<BoardViewerPrototype>();
        editor.AddComponent<BoardControllerEditorMode>();
        editor.AddComponent<EditorControllerGUI>();
    }

    // A designer's tool that the scene holds in the editor only (an object tagged EditorOnly is left out of a build).
    private static void EditorOnlyTool<T>() where T : Component
    {
        if (Application.isEditor)
        {
            Root(typeof(T).Name).AddComponent<T>();
        }
    }

    // A state of Stan's state machine: it sets the depth of Stan's camera (in front of the menus' camera while Stan stands
    // front and center) and goes to the next state on the event.
    private static FsmState CameraDepthState(string name, GameObject camera, float depth, string eventName, string toState)
    {
        SYRATOR_Ent_SetCameraDepth action = new SYRATOR_Ent_SetCameraDepth();
        action.depth = depth;
        action.cameraGameObject = new FsmOwnerDefault();
        action.cameraGameObject.OwnerOption = OwnerDefaultOption.SpecifyGameObject;
        action.cameraGameObject.GameObject = camera;
        FsmState state = new FsmState(name);
        state.Actions.Add(action);
        state.Transitions.Add(new FsmTransition(eventName, toState));
        return state;
    }

    // The app intro: its end (a movie in the game) hands on to the game's loading logic after the first frame.
    private static void AppIntro()
    {
        GameObject intro = Root("AppIntro");
        AppIntroSceneNextLoadingLogic logic = intro.AddComponent<AppIntroSceneNextLoadingLogic>();
        intro.AddComponent<SceneEndStandIn>().OnFirstFrame = logic.DoTestAppIntroStanNextSceneLoadingLogic;
    }

    // A story scene: the story display and its continue button.
    private static void Story(EStoryDisplayId id)
    {
        GameObject root = Root("StoryDisplay");
        StoryDisplayHelper helper = root.AddComponent<StoryDisplayHelper>();
        helper.StoryDisplayID = id;
        GameObject button = Child(root, "ContinueButton");
        button.AddComponent<BoxCollider>();
        button.AddComponent<UIButton>().onClick.Add(new EventDelegate(helper, "ButtonPressedContinue"));
    }

    // The mainframe map: its camera with the map's controller, the navigator and the menus it opens, a row of node
    // objects for each mainframe of the static data (20 units apart, the camera looks at one at a time) and the
    // lines from each node to the nodes it unlocks.
    private static void Map()
    {
        MenuRoot();
        Root("MainframeNavigator").AddComponent<Menu_MainframeNavigator>().Menu_Prefab = (GameObject)Resources.Load("Menus/MainframeNavigator");
        Root("Options").AddComponent<Menu_PlayerOptionsAndSettings>();
        Root("Help").AddComponent<Menu_Help>();
        Root("Store").AddComponent<Menu_StoreFront>();
        EditorOnlyTool<Menu_LoadTester>();
        GameObject cameraGO = Root("MainframeCamera");
        cameraGO.tag = "MainCamera";
        cameraGO.transform.position = new Vector3(0f, 0f, -10f);
        cameraGO.AddComponent<Camera>();
        MainframeMenuController controller = cameraGO.AddComponent<MainframeMenuController>();
        controller.TutorialHelper = cameraGO.AddComponent<TutorialDisplayHelper>();
        controller.MySoundManager = cameraGO.AddComponent<MainframeSoundManager>();
        controller.BoardRefHolderPrefab = cameraGO.AddComponent<GameBoardReferenceHolder>();
        controller.blackTexture = new Texture2D();
        controller.CalloutPrefab = new GameObject("NextNodeCallout");
        controller.CalloutPrefab.SetActive(false);
        controller.CalloutPrefab.AddComponent<NextNodeCallout>();
        NodeLinkageDisplay links = Root("NodeLinks").AddComponent<NodeLinkageDisplay>();
        Dictionary<string, Transform> nodes = new Dictionary<string, Transform>();
        float x = 0f;
        foreach (MainframeStaticData mainframe in MainframesStaticDataTable.Data.GetMainframesIterator())
        {
            GameObject groupGO = Root(((EMainframeID)mainframe.MainframeID).ToString());
            groupGO.transform.position = new Vector3(x, 0f, 0f);
            MainframeNodesMenuGroup group = groupGO.AddComponent<MainframeNodesMenuGroup>();
            group.MainframeID = (EMainframeID)mainframe.MainframeID;
            group.CameraBoundsCenter = groupGO.transform.position;
            group.CameraBoundsExtent = new Vector3(8f, 0f, 0f);
            foreach (MainframeNodeStaticData node in mainframe.MyNodes)
            {
                GameObject nodeGO = Child(groupGO, "Node" + node.NodeID);
                nodeGO.transform.localPosition = new Vector3((node.NodeID - 1) % 5 * 2f - 4f, node.NodeID > 5 ? -1.5f : 1.5f, 0f);
                nodeGO.AddComponent<BoxCollider>();
                nodeGO.AddComponent<Animation>();
                nodeGO.AddComponent<MainframeMenuSingleNode>();
                GameObject visual = Child(nodeGO, "Visual");
                visual.AddComponent<NodeVisualStateHandler>().RendererToChange = visual.AddComponent<Renderer>();
                typeof(MainframeNodesMenuGroup).GetField(nodeGO.name + "GO").SetValue(group, nodeGO);
                nodes[groupGO.name + "/" + nodeGO.name] = nodeGO.transform;
                foreach (UnlockCondition condition in node.UnlockConditions)
                {
                    UnlockCondition_NodeCompleted completed = condition as UnlockCondition_NodeCompleted;
                    if (completed != null)
                    {
                        DualTransformHolder link = new DualTransformHolder();
                        link.SourceNode = nodes[completed.MainframeForNodeID + "/" + completed.NodeThatMustBeCompletedID];
                        link.DestinationNode = nodeGO.transform;
                        links.NodeTransforms.Add(link);
                    }
                }
            }
            x += 20f;
        }
    }

    // A loading scene: it frees the unused assets and goes on to its target scene.
    private static void LoadingScene(string target)
    {
        GameObject loader = Root("Loader");
        loader.AddComponent<UnloadUnusedAssetsRunner>();
        loader.AddComponent<SceneEndStandIn>().OnFirstFrame = () => Application.LoadLevel(target);
    }
}
