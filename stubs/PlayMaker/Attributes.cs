// Stand-in for PlayMaker (Hutong Games): ActionCategory, ActionCategoryAttribute, TooltipAttribute and CheckForComponentAttribute, written for this project.
using System;

namespace HutongGames.PlayMaker
{
    // The group an action is listed under in the editor.
    public enum ActionCategory
    {
        Animation,
        Audio,
        Camera,
        Color,
        Debug,
        Effects,
        GameObject,
        GUI,
        Input,
        Level,
        Lights,
        Logic,
        Math,
        Physics,
        Renderer,
        ScriptControl,
        StateMachine,
        String,
        Time,
        Transform,
        Vector3
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(ActionCategory category)
        {
            Category = category;
        }

        public ActionCategory Category { get; private set; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    // The GameObject a parameter names should carry this component.
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class CheckForComponentAttribute : Attribute
    {
        public CheckForComponentAttribute(Type type)
        {
            Type0 = type;
        }

        public Type Type0 { get; private set; }
    }
}
