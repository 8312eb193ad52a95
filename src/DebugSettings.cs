/*
 * Global, mutable switches read and changed through static fields. The defaults leave touch input,
 * touch interpolation and shape culling on, and the cooldown, charge, life-loss, drop-timer and
 * logging overrides off.
 */
using UnityEngine;

public static class DebugSettings  
{
    public static bool TouchInputEnabled = true;
    public static bool TouchInputInterpEnabled = true;

    public static bool NoPlayerAbilityCooldowns = false;
    public static bool NoProgramChargeConsumption = false;
    public static bool NoLifeLoss = false;
    public static bool ShapeCullingEnabled = true;
    public static bool ShapeDropTimerPaused = false;

    public static bool LogTouchInputInfo = false;
}
