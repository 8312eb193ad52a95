/*
 * Counts a per-level shape drop timer down from a player-specific maximum and broadcasts when it
 * crosses the dangerous, critical and expired thresholds. Start computes the maximum from the
 * default time plus effect modifiers and fills the timer. The timer runs only after
 * StartShapeDropTimer or RestartShapeDropTimer, and only while TickTimer is fed frame time. Combo
 * notifications add time for newly broken direct shapes, clamped to the maximum. A win
 * notification sets a flag that stops ticking, and nothing in this class clears it. Expiry stops
 * the timer until it is started again.
 */
using UnityEngine;

/// <summary>
/// Handles the ticking and triggering of the level's shape drop timer.
/// </summary>
public class DropTimeManager : CoreMonoBehaviour
{
    /// <summary>
    /// False until StartShapeDropTimer is called; it is cleared again on expiry.
    /// </summary>
    protected bool ShapeDropTimerActive;
    protected bool DropTimerWinConditionStopped = false;
    protected GameManagerBase MyGameManager;

    //Static Data Values
    protected float DropTimeThreshold_Expired = 0.0f;

    public const float ConstDefaultShapeDropTime = 30.0f;
    //default is no longer a const
    protected float DefaultShapeDropTime = ConstDefaultShapeDropTime;
    /// <summary>
    /// Both stay -1 until Start calculates the maximum and fills the timer.
    /// </summary>
    protected float PlayerMaxShapeDropTime = -1;
    protected float CurrentShapeDropTime = -1;
    /// <summary>
    /// Seconds earned per direct shape in a combo; 0.5 unless a positive override is passed in.
    /// </summary>
    protected float TimeAdditionPerComboDirectShape = 0.5f;
    protected bool TimerEnabledForLevel = true;
    /// <summary>
    /// Each threshold fires in TickTimer only on the tick that crosses it downward; expired is 0.
    /// </summary>
    protected float DropTimeThreshold_Dangerous = 10.0f;
    protected float DropTimeThreshold_Critical = 5.0f;

    protected override void Awake()
    {
        base.Awake();
        RegisterForNotificationEvents();
    }

    protected override void Start()
    {
        base.Start();
        // GetComponent searches only this GameObject, so the game manager must sit on the same
        // object; a miss leaves the maximum at the plain default.
        MyGameManager = GetComponent<GameManagerBase>();
        if (MyGameManager == null)
        {
            Debug.LogWarning("Failed to link to GameManager on gameObject " + gameObject.name);
        }

        // The maximum is computed first because the reset clamps to it.
        CalculatePlayerMaxShapeDropTime();
        ResetShapeDropTimerToMaxTime();
    }

    private void OnDestroy()
    {
        UnRegisterForNotificationEvents();
    }

    private void SetShapeDropTimer(float newTime)
    {
        // Every write to the current time passes through this clamp to the range 0 to
        // PlayerMaxShapeDropTime.
        CurrentShapeDropTime = Mathf.Clamp(newTime, 0, PlayerMaxShapeDropTime);
    }

    private void AddTimeToShapeDropTimer(float desiredTimeToAdd)
    {
        // Reports both what was asked and what fit. With 28 left, a maximum of 30 and 5 requested,
        // the timer ends at 30, the actual difference is 2 and the overflow is 3. A negative
        // request lowers the timer but reports 0 difference and 0 overflow.
        float startingTime = CurrentShapeDropTime;
        float desiredEndTime = CurrentShapeDropTime + desiredTimeToAdd;
        SetShapeDropTimer(desiredEndTime);
        float actualEndTime = CurrentShapeDropTime;
        float actualTimeDifference = Mathf.Max(0, actualEndTime - startingTime);
        float overflowTimeOccured = Mathf.Max(0, desiredTimeToAdd - actualTimeDifference);
        NotificationShapeDropTimerAddedTimeEventArgs eventargs = new NotificationShapeDropTimerAddedTimeEventArgs(desiredTimeToAdd, actualTimeDifference, overflowTimeOccured, startingTime, actualEndTime);
        Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_ShapeDropTimerAddedTime, this, eventargs);
    }

    /// <summary>
    /// Can be called in the Awake or Start function after LevelManager is initialized.
    /// </summary>
    public void InitializeTimeWithStaticDataSettings(bool useDropTimer, float defaultShapeDropTime, float timeToAddPerShape)
    {
        // The default override is read only by CalculatePlayerMaxShapeDropTime, so it takes effect
        // when set before Start; a later call needs RequestRecalculatePlayerMaxShapeDropTime. The
        // default is replaced only when the timer is used and the value is positive, and a zero or
        // negative per-shape time keeps 0.5.
        TimerEnabledForLevel = useDropTimer;

        if (useDropTimer == true && defaultShapeDropTime > 0)
        {
            DefaultShapeDropTime = defaultShapeDropTime;
            Debug.Log("Shape drop timer using static data override time of " + defaultShapeDropTime);
        }

        if (timeToAddPerShape > 0)
        {
            TimeAdditionPerComboDirectShape = timeToAddPerShape;
            Debug.Log("Shape Drop Timer using time/shape override of " + TimeAdditionPerComboDirectShape);
        }
        else
        {
            Debug.LogWarning("time/shape override was negative, using default");
        }
    }
    #region DebugSettings

    public bool GetDebugTimerPaused()
    {
        // ShapeDropTimerPaused is a static member of DebugSettings, so toggling it pauses
        // TickTimer for every instance.
        return DebugSettings.ShapeDropTimerPaused;
    }

    public bool DEBUG_ToggleDebugIsTimerPaused()
    {
        DebugSettings.ShapeDropTimerPaused = !DebugSettings.ShapeDropTimerPaused;
        return DebugSettings.ShapeDropTimerPaused;
    }
    #endregion DebugSettings

    /// <summary>
    /// Resets the time to max, and starts the drop timer.
    /// </summary>
    public void RestartShapeDropTimer()
    {
        ResetShapeDropTimerToMaxTime();
        StartShapeDropTimer();
    }

    /// <summary>
    /// Resets the time of the shape drop timer to the max time allowed for the player.
    /// </summary>
    public void ResetShapeDropTimerToMaxTime()
    {
        SetShapeDropTimer(PlayerMaxShapeDropTime);
    }

    /// <summary>
    /// Kick starts the timer ticking.
    /// </summary>
    public void StartShapeDropTimer()
    {
        ShapeDropTimerActive = true;
    }

    /// <summary>
    /// Stops the timer from ticking.
    /// </summary>
    public void StopShapeDropTimer()
    {
        ShapeDropTimerActive = false;
    }

    /// <summary>
    /// Recalculates the maximum time the player can have with the shape drop timer. If reclampCurrentTime is true, then it reclamps the
    /// current time to the new max time. 
    /// </summary>
    public void RequestRecalculatePlayerMaxShapeDropTime(bool reclampCurrentTime = true)
    {
        // Reclamping can only lower the current time when the new maximum is smaller; a larger
        // maximum adds no time.
        CalculatePlayerMaxShapeDropTime();
        if (reclampCurrentTime)
        {
            SetShapeDropTimer(CurrentShapeDropTime);
        }
    }

    private void CalculatePlayerMaxShapeDropTime()
    {
        if (MyGameManager as GameManagerStandard != null)
        {
            // Example: a default of 30, a suit modifier of 5 and status effects of -3 give a
            // maximum of 32. A null or non-standard manager falls to the default with a warning.
            PlayerMaxShapeDropTime = DefaultShapeDropTime + (MyGameManager as GameManagerStandard).GetPlayer1Effects().SuitAttachment_GetDropTimerFixedModifier() + (MyGameManager as GameManagerStandard).GetDropTimerStatusEffectsFixedModifier();
        }
        else
        {
            Debug.LogWarning("Game Manager " + MyGameManager + " doesn't support player effects setup, look at this");
            PlayerMaxShapeDropTime = DefaultShapeDropTime;
        }
    }

    public float GetCurrentShapeDropTime()
    {
        return CurrentShapeDropTime;
    }

    public bool IsTimerActive()
    {
        return ShapeDropTimerActive;
    }

    public bool IsTimerEnabledForLevel()
    {
        return TimerEnabledForLevel;
    }

    #region Notification Callbacks

    private void RegisterForNotificationEvents()
    {
        //StandardLevelEvents
        Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_PlayerShapeDropComboTrigger, new Engine_NotificationManager.NotificationCallback(MyNotificationCallback));
        Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_GameWinConditionDetected, new Engine_NotificationManager.NotificationCallback(MyNotificationCallback));
    }

    private void UnRegisterForNotificationEvents()
    {
        //StandardLevelEvents
        Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_PlayerShapeDropComboTrigger, new Engine_NotificationManager.NotificationCallback(MyNotificationCallback));
        Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_GameWinConditionDetected, new Engine_NotificationManager.NotificationCallback(MyNotificationCallback));
    }

    protected void MyNotificationCallback(string category, Component sender, NMEventArgs e)
    {
        if (category == GeneralEvents.Notification_PlayerShapeDropComboTrigger)
        {
            // The cast filters out other event args types, which are logged and ignored.
            NMShatterTriggerEventArgs eventargs = e as NMShatterTriggerEventArgs;
            if (eventargs != null)
            {
                DoTimeUpdateForComboTrigger(eventargs);
            }
            else
            {
                Debug.LogWarning("Unable to cast e " + e.ToString() + " to NMShatterTriggerEventArgs");
            }
        }
        else if (category == GeneralEvents.Notification_GameWinConditionDetected)
        {
            //only stop the drop queue timer
            DropTimerWinConditionStopped = true;
        }
        else
        {
            Debug.LogWarning("Unhandled Notification for category (" + category + ")");
        }

    }

    private float CalculateTimeAdditionForComboDirectShapes(int directShapeCount, bool preventNegative)
    {
        // A negative shape count would give a negative addition, which preventNegative turns into
        // 0.
        float timeaddition = directShapeCount * TimeAdditionPerComboDirectShape;
        if (preventNegative && timeaddition < 0)
        {
            timeaddition = 0;
        }
        return timeaddition;
    }

    private void DoTimeUpdateForComboTrigger(NMShatterTriggerEventArgs eventargs)
    {
        //prevent negative values for addition on the timers
        float oldTimeAddition = 0;
        // Each trigger carries the combo count before and after, so only the increase earns time:
        // old 2 and new 5 at 0.5 per shape add 2.5 - 1.0 = 1.5 seconds.
        if (eventargs.OldDirectShapesBrokenInCombo > 0)
        {
            oldTimeAddition = CalculateTimeAdditionForComboDirectShapes(eventargs.OldDirectShapesBrokenInCombo, true);
        }
        float newTimeAddition = CalculateTimeAdditionForComboDirectShapes(eventargs.NewDirectShapesBrokenInCombo, true);
        float desiredTimeToAdd = newTimeAddition - oldTimeAddition;
        AddTimeToShapeDropTimer(desiredTimeToAdd);
    }
    #endregion

    private void HandleDropTimerExpired()
    {
        ShapeDropTimerActive = false;
    }

    public void TickTimer(float dt)
    {
        // All four conditions must allow ticking; the debug pause and the win flag leave
        // ShapeDropTimerActive unchanged and only suspend the countdown.
        if (TimerEnabledForLevel && ShapeDropTimerActive && !DropTimerWinConditionStopped && !DebugSettings.ShapeDropTimerPaused)
        {
            float lastTickTime = CurrentShapeDropTime;

            CurrentShapeDropTime -= dt;
            // Clamped at 0 so the countdown never goes negative and the expired check matches on
            // the tick that reaches 0.
            CurrentShapeDropTime = Mathf.Max(CurrentShapeDropTime, 0);

            // Checks run from expired upward and at most one notification fires per tick. From
            // 10.2 with dt 0.3 the timer reaches 9.9 and sends dangerous; a jump from 12 to 4
            // crosses both dangerous and critical but sends only critical. Time added back above a
            // threshold lets it fire again.
            if (lastTickTime > DropTimeThreshold_Expired && CurrentShapeDropTime <= DropTimeThreshold_Expired)
            {
                // Stopping before notifying leaves the timer at 0 and inactive until it is
                // restarted.
                HandleDropTimerExpired();
                Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_ShapeDropTimerExpired, null, null);
            }
            else if (lastTickTime > DropTimeThreshold_Critical && CurrentShapeDropTime <= DropTimeThreshold_Critical)
            {
                Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_ShapeDropTimerCritical, null, null);
            }
            else if (lastTickTime > DropTimeThreshold_Dangerous && CurrentShapeDropTime <= DropTimeThreshold_Dangerous)
            {
                Engine_NotificationManager.SharedInstance.SendNotification(GeneralEvents.Notification_ShapeDropTimerDangerous, null, null);
            }
        }
    }
}
