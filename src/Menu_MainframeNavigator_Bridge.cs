using UnityEngine;

public class Menu_MainframeNavigator_Bridge : MonoBehaviour { public Menu_MainframeNavigator MenuLogic; }
