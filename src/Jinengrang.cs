/*
 * An empty component, added by Scenes to the combat HUD's Jineng object.
 */
using UnityEngine;

public class Jinengrang : MonoBehaviour
{
}
