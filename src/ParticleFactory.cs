using System;
using UnityEngine;

public class ParticleFactory : MonoBehaviour
{
    public GameObject GetBadShapeDropParticlePrefab() { throw new NotImplementedException(); }
    public GameObject GetGoodShapeDropParticlePrefab() { throw new NotImplementedException(); }
    public GameObject GetLifeLostGUIParticlePrefab() { throw new NotImplementedException(); }
    public GameObject GetProgramParticlePrefab(EInventoryID id) { throw new NotImplementedException(); }
    public GameObject GetUIRewardMenuParticlePrefab() { throw new NotImplementedException(); }
}
