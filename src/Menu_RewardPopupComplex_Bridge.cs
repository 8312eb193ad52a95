using UnityEngine;

public class Menu_RewardPopupComplex_Bridge : MonoBehaviour { public Menu_RewardPopupComplex MenuLogic; }
