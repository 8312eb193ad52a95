// Stand-in for EZ GUI (Above and Beyond Software): EZGUI.UIButton, written for this project.
using UnityEngine;

namespace EZGUI
{
    // A button: on a tap it invokes methodToInvoke on scriptWithMethodToInvoke (MonoBehaviour.Invoke).
    public class UIButton : AutoSpriteControlBase
    {
        public MonoBehaviour scriptWithMethodToInvoke;
        public string methodToInvoke = "";

        public override void OnInput(ref POINTER_INFO ptr)
        {
            base.OnInput(ref ptr);
            if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
            {
                // Fires on TAP only, at once; EZ GUI uses its whenToInvoke and delay fields.
                scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
            }
        }

        // For the host: a tap on the button, as a press followed by a tap.
        public void Click()
        {
            POINTER_INFO ptr = new POINTER_INFO();
            ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
            OnInput(ref ptr);
            ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
            OnInput(ref ptr);
        }
    }
}
