using UnityEngine;

public class Menu_StoreFront_Bridge : MonoBehaviour { public Menu_StoreFront MenuLogic; }
