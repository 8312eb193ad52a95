/*
 * Keeps this object's x and y locked to FollowTarget every frame while leaving depth alone, and
 * sets its depth once per new board from that board's BoardZSize. It subscribes to the
 * board-created notification in Awake and removes the listener in OnDestroy. LateUpdate and the
 * callback change different axes, so neither overwrites the other's work.
 */
using UnityEngine;

public class InnerCoreAlignmentHandler : CoreMonoBehaviour 
{
    public GameObject FollowTarget;

    /// <summary>
    /// Depth values chosen by MyNotificationCallback for BoardZSize 4, 6 and 8 respectively.
    /// </summary>
    private float TempGameOn2LayerBoardZ = 35;
    private float TempGameOn3LayerBoardZ = 39.5f;
    private float TempGameOn6LayerBoardZ = 43.5f;
	
    protected override void Awake() 
    {
        RegisterForNotificationEvents();
        base.Awake();
    }
	
	// Update is called once per frame
	void LateUpdate () 
    {
        // Running in LateUpdate means the target's movement from this frame's Update calls is
        // already applied. Only x and y are copied, and z is kept.
        if (FollowTarget != null)
        {
            MyTransform.position = new Vector3(FollowTarget.transform.position.x, FollowTarget.transform.position.y, MyTransform.position.z);
        }
	}

    private void OnDestroy()
    {
        UnRegisterForNotificationEvents();
    }

    private void RegisterForNotificationEvents()
    {
        Engine_NotificationManager.SharedInstance.AddListener(GeneralEvents.Notification_BoardCreated, MyNotificationCallback);   
    }

    private void UnRegisterForNotificationEvents()
    {
        Engine_NotificationManager.SharedInstance.RemoveListener(GeneralEvents.Notification_BoardCreated, MyNotificationCallback);
    }

    protected void MyNotificationCallback(string category, Component sender, NMEventArgs e)
    {
        if (category == GeneralEvents.Notification_BoardCreated)
        {
            EventArgsBoardCreated args = (EventArgsBoardCreated)e;
            // The cast above throws if another args type arrives under this category. Example:
            // BoardZSize 6 moves z to 39.5. Sizes other than 4, 6 or 8 only warn and leave z
            // unchanged.
            if (args.NewBoard.BoardZSize == 4)
            {
                MyTransform.position = new Vector3(MyTransform.position.x, MyTransform.position.y, TempGameOn2LayerBoardZ);
            }
            else if (args.NewBoard.BoardZSize == 6)
            {
                MyTransform.position = new Vector3(MyTransform.position.x, MyTransform.position.y, TempGameOn3LayerBoardZ);
            }
            else if (args.NewBoard.BoardZSize == 8)
            {
                MyTransform.position = new Vector3(MyTransform.position.x, MyTransform.position.y, TempGameOn6LayerBoardZ);
            }
            else
            {
                Debug.LogWarning("Board size doesn't correspond to known board depth " + args.NewBoard.BoardZSize);
            }
        }
        else
        {
            Debug.LogWarning("Unhandled Notification for category (" + category + ")");
        }
    }
}
