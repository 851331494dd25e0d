/*
 * Puts a pickup on the "Powerup" layer and, when it is collected, detaches its child Powerup from
 * this object.
 */
using UnityEngine;

public class PowerupCollectable : MonoBehaviour {

    Powerup powerup;
    // Use this for initialization
    void Start () {
        powerup = GetComponentInChildren<Powerup>();
        gameObject.layer = LayerMask.NameToLayer("Powerup");
    }

    public void OnCollected()
    {
        powerup.transform.parent = null;
    }
}
