using UnityEngine;

public class Menu_GameOverFailure_Bridge : MonoBehaviour { public Menu_GameOverFailure MenuLogic; }
