/*
 * Guides this object onto a target in two phases. Start disables the collider and starts Shoot,
 * which each frame aims at the target, pitches the nose and moves forward until within 0.5 units.
 * Update stores the distance each frame. Inside 1 unit it enables the collider and lerps toward
 * the target. Under 0.3 it hides the "daodanDJ" child and snaps onto the target's "Sphere" child.
 */
using UnityEngine;
using System.Collections;

public class DaodanDaima : MonoBehaviour
{
     public Transform target;
    private float distanceToTarget;
    private Collider missileCollider;


    float speed = 100f;
    bool move = true;
    Vector3 cameraVelocity = Vector3.zero;
    Vector3 qian = new Vector3(0f, 0f, 1.1f);



    void Start()
    {
        

        missileCollider = this.gameObject.GetComponent<Collider>();

        missileCollider.enabled = false;
        StartCoroutine(Shoot());
    }
    void Update() {

        distanceToTarget = Vector3.Distance(transform.position, target.transform.position);



        if (distanceToTarget < 1)
        {

            missileCollider.enabled = true;
            if (distanceToTarget < 0.3f)
            {
                this.transform.Find("daodanDJ").gameObject.SetActive(false);

                //所需位置
                transform.position = target.Find("Sphere").position;
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * speed);
            }

        }
       
    }
    
    IEnumerator Shoot()
    {
        while (move)
        {
            var targetPos = target.transform.position;


            transform.LookAt(targetPos);
            // The live distance is divided by the one Update last stored and capped at 1, then
            // scaled by 20. For example, 10 over 10 gives 20, so the pitch below is -20 degrees,
            // well inside the ±42 clamp.
            float angle = Mathf.Min(1, Vector3.Distance(transform.position, targetPos) / distanceToTarget) * 20;
            transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42, 42), 0, 0);

            float currentDist = Vector3.Distance(transform.position, target.transform.position);
            if (currentDist < 0.5f)
            {
                move = false;

            }


            // The step is capped at the remaining distance so a single frame never carries the
            // object past the target.
            transform.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, currentDist));



            yield return null;
        }
    }
}
