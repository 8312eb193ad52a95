/*
 * Keeps three shape proxies in three on-screen slots and animates them forward as the queue
 * advances. Each slot has its own TweenInfo. A Set*ShapeProxy call places a proxy at the transform
 * of the slot behind it, with the fourth slot as the off-screen spawn point, and arms that slot's
 * tween. TickTweens must then be called each frame with elapsed time to move whichever proxy holds
 * each slot. When the queue advances, the leaving first proxy is deactivated and pooled, and the
 * incoming third proxy is reused from the pool by layout and class or created. An
 * end-game-with-win notification hides all three.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Handles the basic logic for showing the next 3 shapes coming into play, handling tweening the visuals from one location to the next.
/// Also handles the management of GameShapeDropQueueInterfaceProxys. Instead of destroying them and creating them/reinitializing them every
/// frame of tweening, save off an inactive object and reuse the shapes.
/// </summary>
public class DropQueueVisualManager : CoreMonoBehaviour
{
    public GameShapeDropQueueInterfaceProxy FirstShapeProxy;
    public GameShapeDropQueueInterfaceProxy SecondShapeProxy;
    public GameShapeDropQueueInterfaceProxy ThirdShapeProxy;

    /// <summary>
    /// Deactivated proxies kept for reuse; GetDropQueueProxy matches entries by layout and class,
    /// and nothing in this class destroys them.
    /// </summary>
    public List<GameShapeDropQueueInterfaceProxy> InactiveProxyPool = new List<GameShapeDropQueueInterfaceProxy>();

    /// <summary>
    /// Slot positions are written in editor units and shrunk by 0.1 in Awake, so (315, 50, 50)
    /// becomes (31.5, 5, 5) at runtime; the fourth entry is the spawn point new shapes enter from.
    /// </summary>
    private Vector3 FirstShapeWorldPosition = new Vector3(315, 50, 50);
    private Vector3 SecondShapeWorldPosition = new Vector3(265, 170, 50);
    private Vector3 ThirdShapeWorldPosition = new Vector3(190, 245, 50);
    private Vector3 FourthShapeWorldPosition = new Vector3(110, 280, 50);

    /// <summary>
    /// Scales shrink from first to fourth, so shapes grow as they move toward the front; (26, 26,
    /// 13) becomes (2.6, 2.6, 1.3) after Awake.
    /// </summary>
    private Vector3 FirstShapeScale = new Vector3(26, 26, 13);
    private Vector3 SecondShapeScale = new Vector3(18, 18, 9);
    private Vector3 ThirdShapeScale = new Vector3(12, 12, 6);
    private Vector3 FourthShapeScale = new Vector3(6, 6, 3);

    private bool RotateDropShapes = true;
    protected float ShapeTweenTimeForDrop = .5f;

    /// <summary>
    /// One tween per slot transition; calling a slot's Set method again overwrites that slot's
    /// running tween rather than queuing another.
    /// </summary>
    private TweenInfo SecondToFirstTweenInfo = new TweenInfo();
    private TweenInfo ThirdToSecondTweenInfo = new TweenInfo();
    private TweenInfo FourthToThirdTweenInfo = new TweenInfo();

    protected override void Awake()
    {
        base.Awake();

        // Done before any Set*ShapeProxy call, so every placement and tween reads the
        // runtime-scaled values.
        FirstShapeWorldPosition *= 0.1f; //.1 scale of vector in the editor
        SecondShapeWorldPosition *= 0.1f;
        ThirdShapeWorldPosition *= 0.1f;
        FourthShapeWorldPosition *= 0.1f;

        FirstShapeScale *= 0.1f; //.1 scale of vector in editor  
        SecondShapeScale *= 0.1f;
        ThirdShapeScale *= 0.1f;
        FourthShapeScale *= 0.1f;

        RegisterForNotificationEvents();
    }

    private void OnDestroy()
    {
        UnRegisterForNotificationEvents();
    }

    /// <summary>
    /// Places three newly created proxies directly in their slots; with tweenFromCurrent false the
    /// tween time and type are ignored and nothing animates.
    /// </summary>
    public void SetupInitialShapesForStart(EShapeLayoutType firstLayoutType, EShapeClassType firstClassType,
        EShapeLayoutType secondLayoutType, EShapeClassType secondClassType,
        EShapeLayoutType thirdLayoutType, EShapeClassType thirdClassType)
    {

        GameShapeDropQueueInterfaceProxy tempproxy = CreateNewDropQueueProxy(firstLayoutType, firstClassType);
        SetFirstShapeProxy(tempproxy, false, 0, ETweenType.Lerp);

        tempproxy = CreateNewDropQueueProxy(secondLayoutType, secondClassType);
        SetSecondShapeProxy(tempproxy, false, 0, ETweenType.Lerp);

        tempproxy = CreateNewDropQueueProxy(thirdLayoutType, thirdClassType);
        SetThirdShapeProxy(tempproxy, false, 0, ETweenType.Lerp);
    }

    public void SetupInitialShapesForStart(EShapeLayoutType firstLayoutType, EShapeClassType firstClassType,
        EShapeLayoutType secondLayoutType, EShapeClassType secondClassType,
        EShapeLayoutType thirdLayoutType, EShapeClassType thirdClassType, float initialDelayTime, float threeStepSetupTime)
    {
        // Runs the staged version as a coroutine, so this returns at once and the slots fill over
        // initialDelayTime plus threeStepSetupTime.
        StartCoroutine(StartSetupInitialShapesForStartTweening(firstLayoutType, firstClassType, secondLayoutType, secondClassType, thirdLayoutType, thirdClassType, initialDelayTime, threeStepSetupTime));
    }

    private IEnumerator StartSetupInitialShapesForStartTweening(EShapeLayoutType firstLayoutType, EShapeClassType firstClassType,
        EShapeLayoutType secondLayoutType, EShapeClassType secondClassType,
        EShapeLayoutType thirdLayoutType, EShapeClassType thirdClassType, float initialDelayTime, float threeStepSetupTime)
    {
        // Each of the three stages gets an equal share, e.g. 1.5 seconds gives 0.5 per stage,
        // which is also each tween's length, so one stage's tweens end as the next stage starts.
        float tweeningTime = threeStepSetupTime / 3.0f;

        yield return new WaitForSeconds(initialDelayTime);

        //Resetup the third proxy
        GameShapeDropQueueInterfaceProxy tempproxy = CreateNewDropQueueProxy(firstLayoutType, firstClassType);
        // Stage one: the shape that will end up first enters at the third slot and is handed
        // forward stage by stage instead of being created at its final slot.
        SetThirdShapeProxy(tempproxy, true, tweeningTime, ETweenType.Lerp);
        //We're the second

        yield return new WaitForSeconds(tweeningTime);
        // Stage two: the stage-one proxy moves from third to second before a new proxy takes the
        // third slot, so ThirdShapeProxy is read before it is replaced.
        SetSecondShapeProxy(ThirdShapeProxy, true, tweeningTime, ETweenType.Lerp);
        tempproxy = CreateNewDropQueueProxy(secondLayoutType, secondClassType);
        SetThirdShapeProxy(tempproxy, true, tweeningTime, ETweenType.Lerp);
        //we're the first

        yield return new WaitForSeconds(tweeningTime);
        // Stage three: first is filled from SecondShapeProxy before the second slot is
        // overwritten, and second from ThirdShapeProxy before the third is, or a proxy would be
        // lost from the slots.
        SetFirstShapeProxy(SecondShapeProxy, true, tweeningTime, ETweenType.Lerp);
        SetSecondShapeProxy(ThirdShapeProxy, true, tweeningTime, ETweenType.Lerp);
        tempproxy = CreateNewDropQueueProxy(thirdLayoutType, thirdClassType);
        SetThirdShapeProxy(tempproxy, true, tweeningTime, ETweenType.Lerp);
    }

    /// <summary>
    /// Advances the queue by one; the incoming third shape is described by the third layout and
    /// class, while the first and second slots receive the proxies already on screen.
    /// </summary>
    public void SetNewFirstSecondThirdShapes(EShapeLayoutType firstLayoutType, EShapeClassType firstClassType,
        EShapeLayoutType secondLayoutType, EShapeClassType secondClassType,
        EShapeLayoutType thirdLayoutType, EShapeClassType thirdClassType)
    {
        //set the first one as not visible
        FirstShapeProxy.gameObject.SetActive(false);

        //return the old first shape to the list but don't destroy it
        ReturnProxyToPool(FirstShapeProxy);

        //move the 2nd to 1st, 3rd to 2nd
        SetFirstShapeProxy(SecondShapeProxy, true, ShapeTweenTimeForDrop, ETweenType.Smerp);
        // Same order rule as the staged setup: each slot is filled from the one behind it before
        // that one is replaced.
        SetSecondShapeProxy(ThirdShapeProxy, true, ShapeTweenTimeForDrop, ETweenType.Smerp);

        //and create a new 3rd shape
        GameShapeDropQueueInterfaceProxy temp = GetDropQueueProxy(thirdLayoutType, thirdClassType);
        // Pooled proxies were deactivated when they left the first slot, so a reused one must be
        // switched back on; the old first proxy itself can come straight back here when its layout
        // and class match.
        temp.gameObject.SetActive(true);
        SetThirdShapeProxy(temp, true, ShapeTweenTimeForDrop, ETweenType.Smerp);
    }

    /// <summary>
    /// Assigns the slot, then either snaps the proxy to the second slot's position and scale and
    /// starts the second-to-first tween, or places it at the first slot at once.
    /// </summary>
    protected void SetFirstShapeProxy(GameShapeDropQueueInterfaceProxy newproxy, bool tweenFromCurrent, float tweenTime, ETweenType tweenType)
    {
        FirstShapeProxy = newproxy;
        if (tweenFromCurrent)//we're coming from the second shape
        {
            FirstShapeProxy.MyTransform.position = SecondShapeWorldPosition;
            FirstShapeProxy.MyTransform.localScale = SecondShapeScale;
            SecondToFirstTweenInfo.SetNewTween(tweenTime, SecondShapeWorldPosition, FirstShapeWorldPosition, SecondShapeScale, FirstShapeScale, tweenType);
        }
        else
        {
            FirstShapeProxy.MyTransform.position = FirstShapeWorldPosition;
            FirstShapeProxy.MyTransform.localScale = FirstShapeScale;
        }
    }

    /// <summary>
    /// Same pattern one slot back: a tweened entry starts from the third slot's position and scale.
    /// </summary>
    protected void SetSecondShapeProxy(GameShapeDropQueueInterfaceProxy newproxy, bool tweenFromCurrent, float tweenTime, ETweenType tweenType)
    {
        SecondShapeProxy = newproxy;
        if (tweenFromCurrent)//we're coming from the third shape
        {
            SecondShapeProxy.MyTransform.position = ThirdShapeWorldPosition;
            SecondShapeProxy.MyTransform.localScale = ThirdShapeScale;
            ThirdToSecondTweenInfo.SetNewTween(tweenTime, ThirdShapeWorldPosition, SecondShapeWorldPosition, ThirdShapeScale, SecondShapeScale, tweenType);
        }
        else
        {
            SecondShapeProxy.MyTransform.position = SecondShapeWorldPosition;
            SecondShapeProxy.MyTransform.localScale = SecondShapeScale;
        }
    }

    /// <summary>
    /// A tweened entry into the third slot starts at the fourth spawn position and the smallest
    /// scale.
    /// </summary>
    protected void SetThirdShapeProxy(GameShapeDropQueueInterfaceProxy newproxy, bool tweenFromCurrent, float tweenTime, ETweenType tweenType)
    {
        ThirdShapeProxy = newproxy;
        if (tweenFromCurrent)//we're coming from the fourth (spawn) position
        {
            ThirdShapeProxy.MyTransform.position = FourthShapeWorldPosition;
            ThirdShapeProxy.MyTransform.localScale = FourthShapeScale;
            FourthToThirdTweenInfo.SetNewTween(tweenTime, FourthShapeWorldPosition, ThirdShapeWorldPosition, FourthShapeScale, ThirdShapeScale, tweenType);
        }
        else
        {
            ThirdShapeProxy.MyTransform.position = ThirdShapeWorldPosition;
            ThirdShapeProxy.MyTransform.localScale = ThirdShapeScale;
        }
    }

    /// <summary>
    /// Advances all three slot tweens by the same deltaTime; each writes to whichever proxy
    /// occupies its slot at the time of the tick.
    /// </summary>
    public void TickTweens(float deltaTime)
    {
        if (SecondToFirstTweenInfo.IsActive)
        {
            Vector3 newpos = Vector3.zero;
            Vector3 newscale = Vector3.one;
            // The tick also reports true on the tick that finishes the tween, so the last frame
            // lands exactly on the target position and scale; the zero and one defaults are only
            // placeholders and are never written.
            if (SecondToFirstTweenInfo.TickTweenForScaleAndPosition(deltaTime, ref newscale, ref newpos))
            {
                FirstShapeProxy.MyTransform.position = newpos;
                FirstShapeProxy.MyTransform.localScale = newscale;
            }
        }

        if (ThirdToSecondTweenInfo.IsActive)
        {
            Vector3 newpos = Vector3.zero;
            Vector3 newscale = Vector3.one;
            if (ThirdToSecondTweenInfo.TickTweenForScaleAndPosition(deltaTime, ref newscale, ref newpos))
            {
                SecondShapeProxy.MyTransform.position = newpos;
                SecondShapeProxy.MyTransform.localScale = newscale;
            }
        }

        if (FourthToThirdTweenInfo.IsActive)
        {
            Vector3 newpos = Vector3.zero;
            Vector3 newscale = Vector3.one;
            if (FourthToThirdTweenInfo.TickTweenForScaleAndPosition(deltaTime, ref newscale, ref newpos))
            {
                ThirdShapeProxy.MyTransform.position = newpos;
                ThirdShapeProxy.MyTransform.localScale = newscale;
            }
        }
    }

    protected void ReturnProxyToPool(GameShapeDropQueueInterfaceProxy ToReturn)
    {
        // The Contains check keeps a proxy from being pooled twice, which would let
        // GetDropQueueProxy hand the same object to two slots.
        if (ToReturn != null && InactiveProxyPool.Contains(ToReturn) == false)
        {
            InactiveProxyPool.Add(ToReturn);
        }
    }

    protected GameShapeDropQueueInterfaceProxy GetDropQueueProxy(EShapeLayoutType proxyLayoutType, EShapeClassType proxyClassType)
    {
        GameShapeDropQueueInterfaceProxy foundProxy = null;
        // Linear search for the first pooled proxy with the same layout and class; breaking right
        // after RemoveAt matters because removal shifts the later entries down.
        for (int i = 0; i < InactiveProxyPool.Count; i++)
        {
            GameShapeDropQueueInterfaceProxy proxy = InactiveProxyPool[i];
            if (proxy.ProxyLayoutType == proxyLayoutType && proxy.ProxyClassType == proxyClassType)
            {
                foundProxy = proxy;
                InactiveProxyPool.RemoveAt(i);

                break;
            }
        }

        // A miss, including an empty pool, creates a new proxy, so the pool grows only through
        // proxies returned from the first slot.
        if (foundProxy == null)
        {
            foundProxy = CreateNewDropQueueProxy(proxyLayoutType, proxyClassType);

        }

        return foundProxy;
    }

    private GameShapeDropQueueInterfaceProxy CreateNewDropQueueProxy(EShapeLayoutType proxyLayoutType, EShapeClassType proxyClassType)
    {
        // Layout and class are stored on the proxy here so GetDropQueueProxy can match it once it
        // is pooled.
        GameShapeDropQueueInterfaceProxy newProxy = (GameShapeDropQueueInterfaceProxy)ShapeProxyFactory.CreateDropQueueProxy(proxyLayoutType, proxyClassType);
        newProxy.ProxyLayoutType = proxyLayoutType;
        newProxy.ProxyClassType = proxyClassType;

        newProxy.gameObject.name = "DropQueue_Shape";

        if (RotateDropShapes == true)
        {
            // Each shape gets its own spin: each axis value is drawn from 20 to 30 and given a
            // random sign, e.g. 24.7 or -24.7. Vertical and horizontal columns spin on pitch only;
            // every other layout spins on pitch, yaw and roll.
            RotateGameObjectSmooth tmpscript = (RotateGameObjectSmooth)newProxy.gameObject.AddComponent(typeof(RotateGameObjectSmooth));
            tmpscript.RotationSpace = Space.Self;

            if (proxyLayoutType == EShapeLayoutType.ShapeVerticalColumn)
            {
                tmpscript.Pitch = UnityEngine.Random.Range(20f, 30f) * (UnityEngine.Random.value > .5f ? 1 : -1f);
            }
            else if (proxyLayoutType == EShapeLayoutType.ShapeHorizontalColumn)
            {
                tmpscript.Pitch = UnityEngine.Random.Range(20f, 30f) * (UnityEngine.Random.value > .5f ? 1 : -1f);
            }
            else
            {
                tmpscript.Pitch = UnityEngine.Random.Range(20f, 30f) * (UnityEngine.Random.value > .5f ? 1 : -1f);
                tmpscript.Yaw = UnityEngine.Random.Range(20f, 30f) * (UnityEngine.Random.value > .5f ? 1 : -1f);
                tmpscript.Roll = UnityEngine.Random.Range(20f, 30f) * (UnityEngine.Random.value > .5f ? 1 : -1f);
            }
        }

        return newProxy;
    }

    private void HideDropQueueShapes()
    {
        // Each slot is null-checked because it can still be empty if no setup has run before the
        // win arrives.
        if (FirstShapeProxy != null)
        {
            FirstShapeProxy.HideProxy(true);
        }
        if (SecondShapeProxy != null)
        {
            SecondShapeProxy.HideProxy(true);
        }

        if (ThirdShapeProxy != null)
        {
            ThirdShapeProxy.HideProxy(true);
        }
    }

    #region Notification Callbacks

    /// <summary>
    /// Paired with the removal in OnDestroy; the removal passes a new delegate, which compares
    /// equal to the registered one because it wraps the same method on the same instance.
    /// </summary>
    private void RegisterForNotificationEvents()
    {
        //StandardLevelEvents
        Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_EndGameWithWin, new Engine_NotificationManager.NotificationCallback(MyNotificationCallback));
    }

    private void UnRegisterForNotificationEvents()
    {
        //StandardLevelEvents
        Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_EndGameWithWin, new Engine_NotificationManager.NotificationCallback(MyNotificationCallback));
    }

    protected void MyNotificationCallback(string category, Component sender, NMEventArgs e)
    {
        // Only the end-game-with-win category is registered here, so any other category that
        // reaches this callback is logged and ignored.
        if (category == GeneralEvents.Notification_EndGameWithWin)
        {
            HideDropQueueShapes();
        }
        else
        {
            Debug.LogWarning("Unhandled Notification for category (" + category + ")");
        }
    }
    #endregion
}
