using UnityEngine;

public class Menu_InventoryAndSuits_Bridge : MonoBehaviour { public Menu_InventoryAndSuits MenuLogic; }
