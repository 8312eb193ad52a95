/*
 * Declares a board viewer type that adds nothing to BoardViewerBase.
 */
using UnityEngine;



public class BoardViewerPrototype : BoardViewerBase
{}
