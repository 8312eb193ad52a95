// Stand-in for PlayMaker (Hutong Games): FsmFloat and FsmOwnerDefault, written for this project.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    // A float parameter of an action.
    [Serializable]
    public class FsmFloat
    {
        public float Value;

        public static implicit operator FsmFloat(float value)
        {
            FsmFloat f = new FsmFloat();
            f.Value = value;
            return f;
        }
    }

    public enum OwnerDefaultOption
    {
        UseOwner,
        SpecifyGameObject
    }

    // A GameObject parameter of an action that is the machine's owner unless another one is named.
    [Serializable]
    public class FsmOwnerDefault
    {
        public OwnerDefaultOption OwnerOption = OwnerDefaultOption.UseOwner;
        public GameObject GameObject;
    }
}
