/*
 * PlayMaker action that, when its state is entered, sets the depth of the Camera on the target
 * GameObject and then finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Camera)]
	[Tooltip("Sets the depth of the specified Camera")]
	public class SYRATOR_Ent_SetCameraDepth : FsmStateAction
	{
		[Tooltip("The new depth to assign to the camera")]
		public FsmFloat depth;
        [CheckForComponent(typeof(Camera))]
		public FsmOwnerDefault cameraGameObject;
		public override void Reset()
		{
			base.Reset ();			
			depth = 0;
		}
		
		public override void OnEnter()
		{
			base.OnEnter ();
			
			GameObject go = Fsm.GetOwnerDefaultTarget(this.cameraGameObject);

			if (go != null)
			{
				// A target without a Camera is skipped silently, but Finish still runs, so the
				// state never waits.
				Camera cameraComp = go.camera;
				if (cameraComp != null)
				{
					cameraComp.depth = depth.Value;
				}
			}
			
			Finish ();
		}
	}
}
