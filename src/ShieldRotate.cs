using UnityEngine;

/// <summary>
/// Spins its transform about the local Z axis every frame at a speed in degrees per second chosen
/// once in Start.
/// </summary>
public class ShieldRotate : MonoBehaviour
{
    public TypeRotate typeRotate;
    private Transform trans_Cache;
    private int speed;

    // Use this for initialization
    void Start () 
    {
        trans_Cache = transform;

        // Only Rotate_Left turns negative; every other TypeRotate value turns the other way at the
        // same speed. Changing typeRotate after Start has no effect.
        if (typeRotate == TypeRotate.Rotate_Left)
        {
            speed = -86;
        }
        else
        {
            speed = 86;
        }
	}

    // Update is called once per frame
    void Update () 
    {
        // Multiplying by deltaTime keeps the turn rate independent of frame rate, e.g. -86 gives
        // about -1.43 degrees per frame at 60 fps.
        trans_Cache.Rotate(Vector3.forward * speed * Time.deltaTime);
	}
}
