using UnityEngine;

/// <summary>
/// Flies along direction and damages the first ObjectWithHp it meets, then is destroyed; a shot that
/// meets nothing is destroyed after 3 seconds.
/// </summary>
public class Projectile : MonoBehaviour
{
    public Vector3 direction = Vector3.right;
    public float speed;
    public int damage;

    void Start()
    {
        Destroy(gameObject, 3);
    }

    void Update()
    {
        transform.position += direction * speed * Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // The collider may sit on a child of the damaged object.
        ObjectWithHp target = other.GetComponent<ObjectWithHp>() ?? other.GetComponentInParent<ObjectWithHp>();
        if (target != null)
        {
            target.Damage(damage);
            Destroy(gameObject);
        }
    }
}
