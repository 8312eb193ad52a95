using UnityEngine;

public class Menu_TutorialGeneric_Bridge : MonoBehaviour { public Menu_TutorialGeneric MenuLogic; }
