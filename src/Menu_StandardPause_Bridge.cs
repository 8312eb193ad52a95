using UnityEngine;

public class Menu_StandardPause_Bridge : MonoBehaviour { public Menu_StandardPause MenuLogic; }
