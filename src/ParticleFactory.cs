/*
 * Each instance registers itself in Awake as HACK_ShapeParticleFactory.Instance, so the last one
 * to wake replaces any earlier one. The prefabs are set in the inspector, and the getters return
 * them as they are, null where unset.
 */
using System.Collections.Generic;
using UnityEngine;

//holds the particle prefabs of the game scenes; the one in the loaded scene is the one HACK_ShapeParticleFactory hands out
public class ParticleFactory : MonoBehaviour
{
    /// <summary>
    /// Serializable, so the list of program ID and prefab pairs can be edited in the inspector.
    /// </summary>
    [System.Serializable]
    public class ProgramParticleContainer
    {
        /// <summary>
        /// INVALID by default, so a new entry matches no real program until its ID is set.
        /// </summary>
        public EInventoryID ProgramID = EInventoryID.INVALID;
        public GameObject ParticlePrefab;
    }

    public GameObject BadShapeDropParticlePrefab;
    public GameObject GoodShapeDropParticlePrefab;
    public GameObject LifeLostGUIParticlePrefab;
    public GameObject UIRewardMenuParticlePrefab;
    public List<ProgramParticleContainer> ProgramParticlePrefabs = new List<ProgramParticleContainer>();

    void Awake()
    {
        HACK_ShapeParticleFactory.Instance = this;
    }

    public GameObject GetBadShapeDropParticlePrefab()
    {
        return BadShapeDropParticlePrefab;
    }

    public GameObject GetGoodShapeDropParticlePrefab()
    {
        return GoodShapeDropParticlePrefab;
    }

    public GameObject GetLifeLostGUIParticlePrefab()
    {
        return LifeLostGUIParticlePrefab;
    }

    //null when the program has no particle
    public GameObject GetProgramParticlePrefab(EInventoryID id)
    {
        // A linear search; with duplicate IDs the earlier entry wins.
        ProgramParticleContainer found = ProgramParticlePrefabs.Find(container => container.ProgramID == id);
        return found != null ? found.ParticlePrefab : null;
    }

    public GameObject GetUIRewardMenuParticlePrefab()
    {
        return UIRewardMenuParticlePrefab;
    }
}
