using UnityEngine;

/// <summary>
/// The cave's bird: it waits in place until the run starts, then falls and flaps up on Fire1;
/// the cave scrolls past it at its speed.
/// </summary>
public class FlyController : Hero
{
    /// <summary>
    /// Scroll speed of the cave.
    /// </summary>
    public float speed = 3;

    /// <summary>
    /// Upward velocity of a flap.
    /// </summary>
    public float flapSpeed = 5;

    private float startY;

    public override float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    void Awake()
    {
        startY = transform.position.y;
        // Kinematic until Accelerate, so the bird does not fall before the start.
        rigidbody2D.isKinematic = true;
    }

    void Update()
    {
        if (The.gameLogic.State == GameState.Started && Input.GetButtonDown("Fire1"))
        {
            Flap();
        }
    }

    /// <summary>
    /// Starts the flight: the body falls from here on, after an upward push.
    /// </summary>
    public void Accelerate()
    {
        rigidbody2D.isKinematic = false;
        Flap();
    }

    /// <summary>
    /// Back at the starting height, standing still until Accelerate.
    /// </summary>
    public void Revive()
    {
        transform.position = new Vector3(transform.position.x, startY, transform.position.z);
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.isKinematic = true;
    }

    public override void Crashed()
    {
        The.gameLogic.Crash();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag != "Coin")
        {
            return;
        }

        The.gameLogic.CoinCollected(other);
        Destroy(other.gameObject);
    }

    private void Flap()
    {
        rigidbody2D.velocity = Vector2.up * flapSpeed;
    }
}
