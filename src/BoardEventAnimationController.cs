using System;
using UnityEngine;

public class BoardEventAnimationController : MonoBehaviour
{
    public void SetAnimComponent(Animation a) { throw new NotImplementedException(); }
}
