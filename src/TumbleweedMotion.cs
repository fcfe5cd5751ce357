using UnityEngine;

public class TumbleweedMotion : MonoBehaviour
{
    float wind = 7.0f;

    void Start()
    {
        rigidbody.velocity = new Vector3(0, Random.value * 2, 0);
    }

    void FixedUpdate()
    {
        // The wind force is applied once per physics step, whatever the frame rate.
        rigidbody.AddForceAtPosition(new Vector3(wind, 2, 0), transform.position);

        // Weeds past x = 30 are removed so they don't pile up.
        if (transform.position.x > 30)
        {
            Destroy(gameObject);
        }
    }
}
