/*
 * Global slot for one shared ParticleFactory, null until something assigns it.
 */
using UnityEngine;

public static class HACK_ShapeParticleFactory
{
    public static ParticleFactory Instance = null;
}
