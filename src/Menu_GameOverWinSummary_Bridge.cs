using UnityEngine;

public class Menu_GameOverWinSummary_Bridge : MonoBehaviour { public Menu_GameOverWinSummary MenuLogic; }
