// Stand-in for EZ GUI (Above and Beyond Software): AutoSpriteControlBase, EZInputDelegate, IUIObject and IUIListObject, written for this project.
using UnityEngine;

namespace EZGUI
{
    // Called with each input event a control receives.
    public delegate void EZInputDelegate(ref POINTER_INFO ptr);

    // A control.
    public interface IUIObject
    {
        GameObject gameObject { get; }
    }

    // A control that sits in a scroll list.
    public interface IUIListObject : IUIObject
    {
    }

    // The base of EZ GUI's sprite controls: it hands each input event to its input delegates.
    public abstract class AutoSpriteControlBase : MonoBehaviour, IUIObject
    {
        protected EZInputDelegate inputDelegate;

        public void AddInputDelegate(EZInputDelegate del)
        {
            inputDelegate += del;
        }

        public void RemoveInputDelegate(EZInputDelegate del)
        {
            inputDelegate -= del;
        }

        public virtual void OnInput(ref POINTER_INFO ptr)
        {
            if (inputDelegate != null)
            {
                inputDelegate(ref ptr);
            }
        }
    }
}
