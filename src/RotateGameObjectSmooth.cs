/*
 * Spins its transform every frame at constant Pitch, Yaw and Roll rates, in degrees per second, in
 * the chosen space.
 */
using UnityEngine;

public class RotateGameObjectSmooth : CoreMonoBehaviour 
{
    public float Pitch = 0f;
    public float Yaw = 0f;
    public float Roll = 0f;
    public Space RotationSpace = Space.World;

	// Update is called once per frame
	void Update () 
    {
        DoRotate();
	}

    private void DoRotate()
    {
        Vector3 eulerangle = new Vector3(Pitch, Yaw, Roll);
        // Scaling by deltaTime keeps the speed independent of frame rate: a Yaw of 90 at 0.02 s
        // per frame turns 1.8 degrees.
        Vector3 vectoramount = eulerangle * Time.deltaTime;

        MyTransform.Rotate(vectoramount, RotationSpace);
    }
}
