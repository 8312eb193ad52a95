// Stand-in for NGUI 3 (Tasharen): UIRoot, written for this project.
using UnityEngine;

// The root of a UI hierarchy (menus are added under it).
public class UIRoot : MonoBehaviour
{
}
