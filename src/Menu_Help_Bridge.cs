using UnityEngine;

public class Menu_Help_Bridge : MonoBehaviour { public Menu_Help MenuLogic; }
