using UnityEngine;

public class Menu_ThreeButtonPopup_Bridge : MonoBehaviour { public Menu_ThreeButtonPopup MenuLogic; }
