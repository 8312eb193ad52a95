// Stand-in for PlayMaker (Hutong Games): ActionCategory, ActionCategoryAttribute, TooltipAttribute and CheckForComponentAttribute, written for this project.
using System;

namespace HutongGames.PlayMaker
{
    // The group an action is listed under in the editor.
    public enum ActionCategory
    {
        Vector3,
        Camera
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        /// <summary>
        /// The argument is dropped; PlayMaker's attribute keeps the category for its editor.
        /// </summary>
        public ActionCategoryAttribute(ActionCategory category)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text)
        {
        }
    }

    // The GameObject a parameter names should carry this component.
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class CheckForComponentAttribute : Attribute
    {
        public CheckForComponentAttribute(Type type)
        {
        }
    }
}
