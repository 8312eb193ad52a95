using UnityEngine;

public class Menu_Test_HUD_Bridge : MonoBehaviour { public Game_HUD_Standard MenuLogic; }
