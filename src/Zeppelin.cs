/*
 * Zeppelin hero. While the fly game runs, it moves right at constant speed and sinks while the
 * fire button is held by applying a downward force. Its vertical speed is kept within plus or
 * minus 2, and it fires a projectile every 2 seconds. Crashes go straight to the game logic, and
 * Stop freezes the body and disables this component.
 */
using UnityEngine;

public class Zeppelin : Hero
{
    private const float MaxVerticalSpeed = 2.0f;
    public GameObject projectilePrefab;
    public GameObject gun;

    private bool accelerating = false;
    private float speed = 3;
    // Время задержки между выстрелами
    private const float ShotDelay = 2;

    private float nextShoot;

    /// <summary>
    /// Обработка скорости
    /// </summary>
    public override float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    void Update()
    {
        if (The.gameLogicFly.State != GameState.Started)
        {
            return;
        }

        if (Input.GetButtonDown("Fire1"))
        {
            accelerating = true;
        }
        else if (Input.GetButtonUp("Fire1"))
        {
            accelerating = false;
        }

        // производим стрельбу с задержкой в 2 секунды
        if (nextShoot < Time.time)
        {
            // nextShoot starts at 0, so the first frame after the game starts fires at once.
            nextShoot = Time.time + ShotDelay;
            Shoot();
        }
    }

    void Shoot()
    {
        // создаем объект снаряда
        GameObject o = Instantiate(projectilePrefab, gun.transform.position + Vector3.back, transform.rotation) as GameObject;
        Projectile p = o.GetComponent<Projectile>();
        
        // Only a spawned object that has a Projectile component is given a direction.
        if (p != null)
        {
            // запускаем его в полет
            p.direction = Vector3.right;
        }
    }

    #region private

    void FixedUpdate()
    {
        if (The.gameLogicFly.State != GameState.Started)
        {
            return;
        }

        // управление осью Y - полетом Zeppelin
        if (accelerating)
        {
            rigidbody2D.AddForce(-Vector2.up * 80);
        }
        // Caps upward speed at 2 here and downward speed at -2 below, so -3.5 becomes -2 and 2.7
        // becomes 2.
        float yVelocity = Mathf.Min(rigidbody2D.velocity.y, MaxVerticalSpeed);
        if (yVelocity < 0)
        {
            yVelocity = Mathf.Max(yVelocity, -MaxVerticalSpeed);
        }

        rigidbody2D.velocity = new Vector2(speed, yVelocity);
    }

    /// <summary>
    /// Реакция на столкновение
    /// </summary>
    public override void Crashed()
    {
        // Goes through the shared crash handling, which swaps this hero for the jetpack.
        The.gameLogicFly.Crash();
    }
    #endregion

    /// <summary>
    /// Останавливаем героя
    /// </summary>
    public override void Stop()
    {
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.isKinematic = true;
        // Disabling the component stops its Update and FixedUpdate.
        enabled = false;
    }
}
