using UnityEngine;

/// <summary>
/// An opponent racer: flies forward at its own speed, set per racer in the scene.
/// </summary>
public class AI : MonoBehaviour
{
    public float speed;

    void Update()
    {
        transform.position += new Vector3(0, 0, speed * Time.deltaTime);
    }
}
