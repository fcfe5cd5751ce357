/*
 * Steers the helicopter hero toward the finger or mouse while the fly game runs. Each physics step
 * turns the pointer's height difference into a clamped vertical speed, tilts the body by the sign
 * of that speed, and eases the target transform sideways between the two limit transforms.
 * Horizontal speed stays constant, and both speeds are written straight to the body's velocity.
 */
using System;
using UnityEngine;

// новый герой - вертолет
public class Copter : Hero
{
    /// <summary>
    /// Moved sideways toward the pointer in physics steps, with its x kept between leftLimit and
    /// rightLimit.
    /// </summary>
    public Transform target;

    public Transform leftLimit;

    public Transform rightLimit;

    //Вертикальная скорость	3.0
    private const float VerticalSpeed = 3.0f;

    //Максимальная скорость	2.0
    private const float MaxVerticalSpeed = 2.0f;

    //Скорость сдвига	1.0
    private const float ShiftSpeed = 1f;

    //Минимальное расстояние сдвига	0.5
    private const float MinShiftDistance = 0.5f;

    //Горизонтальная скорость	3.0
    private float speed = 3.0f;

    // Обработка скорости
    public override float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    #region private

    void FixedUpdate()
    {
        if (The.gameLogicFly.State != GameState.Started)
        {
            return;
        }

        // Stays null when there is neither a touch nor a held left button, which leaves vertical
        // speed at zero below.
        Vector3? worldPoint = null;

        if (Input.touchCount > 0)
        {
            //Find position of first&only touch
            Vector2 screenPoint = Input.GetTouch(0).position;
            worldPoint = Camera.main.ScreenToWorldPoint(screenPoint); 
        }
        else if (Input.GetMouseButton (0))
        {
            Vector3 screenPoint = Input.mousePosition;
            worldPoint = Camera.main.ScreenToWorldPoint(screenPoint); 
        }

        float verticalSpeed = 0;

        if (worldPoint != null)
        {
            Vector3 target = worldPoint.Value;
            Vector3 delta = target  - transform.position;
            // Proportional to the height gap: a gap of 0.5 gives 1.5, while a gap of 1 gives 3,
            // which is clamped to 2.
            verticalSpeed = Mathf.Clamp(VerticalSpeed * delta.y, -MaxVerticalSpeed, MaxVerticalSpeed);

            // Наклон вертолета зависит от направления движения
            if (verticalSpeed < 0)
            {
                // Ограничиваем скорость
                verticalSpeed = Mathf.Max(verticalSpeed, -MaxVerticalSpeed);

                // Speeds within 0.02 of zero start no tilt tween, so the copter keeps its current
                // angle while hovering.
                if (verticalSpeed < -0.02f)
                {
                    TweenRotation.Begin(gameObject, 1f, Quaternion.Euler(new Vector3(transform.eulerAngles.x,
                                                                                     transform.eulerAngles.y, 345)));
                }
            }
            else if (verticalSpeed > 0.02f)
            {
                TweenRotation.Begin(gameObject, 1f, Quaternion.Euler(new Vector3(transform.eulerAngles.x,
                                                                                 transform.eulerAngles.y, 15)));
            }

            Vector3 targetPos = this.target.position;
            float dx = target.x - targetPos.x;
            // Gaps under 0.5 are ignored. Larger ones move the target by ShiftSpeed times the step
            // length of the remaining gap, for example 2% with a 0.02 s step.
            if (Math.Abs(dx) >= MinShiftDistance)
            {
                targetPos.x = Mathf.Clamp(Mathf.Lerp(targetPos.x, target.x, ShiftSpeed * Time.fixedDeltaTime),
                                          leftLimit.position.x,
                                          rightLimit.position.x);
                this.target.position = targetPos;
            }
        }

        rigidbody2D.velocity = new Vector2(speed, verticalSpeed);
    }

    public override void Crashed()
    {
        Debug.Log("copter crashed");
        The.gameLogicFly.Crash();
    }

    #endregion

    public override void Reset()
    {
        target.localPosition = Vector3.zero;
    }

    public override void Stop()
    {
        rigidbody2D.velocity = Vector2.zero;
    }
}
