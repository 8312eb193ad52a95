using UnityEngine;

public class Menu_PlayerOptionsAndSettings_Bridge : MonoBehaviour { public Menu_PlayerOptionsAndSettings MenuLogic; public bool ForwardToggleChanges; }
