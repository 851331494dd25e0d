/*
 * An empty component, added by Scenes to each online racer.
 */
using UnityEngine;

public class ParticleNetwork : MonoBehaviour
{
}
