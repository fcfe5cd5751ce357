/*
 * A scrolling object that removes itself once its right edge passes the scene object tagged
 * "Finish". Awake finds the rightmost renderer bound and places a child "despawner" marker there.
 * Update compares that marker's x with the scene marker and calls ReadyToDestroy once.
 */
using System;
using UnityEngine;

public class DynamicObject : MonoBehaviour
{
    public GameObject explosionPrefab;
    
    protected Transform sceneDespawner;
    protected Transform myDespawner;

    protected bool readyToDestroy = false;

    void Awake()
    {
        // An object tagged "Finish" must exist at Awake; otherwise the lookup returns null and
        // reading .transform throws.
        this.sceneDespawner = GameObject.FindGameObjectWithTag("Finish").transform;

        //find last right x
        float rightX = 0f;
        // rightX starts at 0, so an object lying wholly left of x = 0 gets its marker at 0.
        foreach (Renderer renderer in this.GetComponentsInChildren<Renderer>()) {
            Bounds bounds = renderer.bounds;
            rightX = Math.Max(rightX, bounds.center.x + bounds.extents.x);
        }

        //create despawner for last object
        myDespawner = new GameObject ("despawner").transform;
        myDespawner.parent = this.transform;
        myDespawner.position = new Vector3(rightX, 0f, 0f);
    }

    protected virtual void Update()
    {
        // If the scene marker has been destroyed, the component turns itself off instead of
        // throwing.
        if (sceneDespawner == null) {
            enabled = false;
            return;
        }
        // The flag makes ReadyToDestroy fire only once, even when an override does not destroy the
        // object.
        if (!readyToDestroy) {
            if (myDespawner.position.x < sceneDespawner.position.x) {
                readyToDestroy = true;
                ReadyToDestroy();
            }
        }
    }

    public virtual void ReadyToDestroy() {
        Destroy(gameObject);
    }
    
    public void Explode() {
        if (explosionPrefab != null) {
            Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        }
        Destroy(gameObject);
    }
}
