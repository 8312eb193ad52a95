// Stand-in for PlayMaker (Hutong Games): FsmFloat and FsmOwnerDefault, written for this project.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    // A float parameter of an action.
    [Serializable]
    public class FsmFloat
    {
        [SerializeField]
        private float value;

        public FsmFloat()
        {
        }

        public FsmFloat(float value)
        {
            this.value = value;
        }

        public float Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public static implicit operator FsmFloat(float value)
        {
            return new FsmFloat(value);
        }

        public override string ToString()
        {
            return value.ToString();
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

        public FsmOwnerDefault()
        {
        }
    }
}
