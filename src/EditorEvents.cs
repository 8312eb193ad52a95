/// <summary>
/// Holds notification name keys for editor progress and shape-proxy selection events.
/// </summary>
public static class EditorEvents
{
    public static readonly string Notification_ProgressUpdate = "Notification_ProgressUpdate";
	public static readonly string Notification_SelectedShapeProxyChanged = "Notification_SelectedShapeProxyChanged";
}
