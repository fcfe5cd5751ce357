using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Achievements;

/// <summary>
/// Jetpack hero: thrust while Fire1 is held, auto-fires when a target is in range and it has
/// shells, and plays death with a delay before reporting the crash.
/// </summary>
public class JetPack : Hero
{
    private const float ShootCooldown = 1.0f;
    public List<AudioClip> flyAudio;
    public List<AudioClip> deathAudio;
    public bool dead = false;
    /// <summary>
    ///  Скорость 
    /// </summary>
    private float speed = 3;
    public bool accelerating = false;
    public Vector2 shootHitSize = Vector2.one;
    private AudioSource audioSource;
    private MobAnimator animator;
    public Transform shootEmitter;
    public GameObject shootPrefab;

    /// <summary>
    /// кулдаун между выстрелами 
    /// </summary>
    private float shootCooldown;
    /// <summary>
    /// Количество снарядов у jetpack
    /// </summary>
    private int shells;

    /// <summary>
    /// Обработка скорости
    /// </summary>
    public override float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    /// <summary>
    /// Запускается при появлении объекта
    /// </summary>
    protected override void Start()
    {
        base.Start();
        animator = GetComponent<MobAnimator>();
        audioSource = Camera.main.GetComponent<AudioSource>();
        animator.ManualStart(null);
    }

    /// <summary>
    /// Поведение при столкновении
    /// </summary>
    public override void Crashed()
    {
        if (Immortal)
        {
            // герой неуязвим - столкновение ничего не значит
            return;
        }
        // Without this check a second hit during the death animation would start another coroutine
        // and lose a second life.
        if (animator.Death)
        {
            // герой уже мертв
            return;
        }
        dead = true;
        StartCoroutine(CrashCoroutine());
    }

    /// <summary>
    /// Смерть героя
    /// </summary>
    /// <returns>задержка для остановки - чтоб успеть проиграть анимацию смерти</returns>
    private IEnumerator CrashCoroutine()
    {
        animator.Death = true; //Мы убъиты
        animator.Casting(SpellKind.JetPack, false); // скрываем ранец
        accelerating = false;
        The.gameLogicFly.State = GameState.Crashing;
        AudioClip clip = deathAudio[Random.Range(0, deathAudio.Count)];
        audioSource.PlayOneShot(clip);
        
        // Waits 3.5 s so the death animation plays before a revive or the scene reload.
        yield return new WaitForSeconds(3.5f);

        dead = false;
        The.gameLogicFly.Crash();

    }

    /// <summary>
    /// Обработка ввода от пользователя
    /// </summary>
    private void Update()
    {
        if (The.gameLogicFly.State != GameState.Started)
        {
            return;
        }

        if (Input.GetButtonDown("Fire1"))
        {
            if (animator.IsCasting() == false)
            {
                // включаем эффект реактивного двигателя
                animator.Casting(SpellKind.JetPack, true);
            }
            accelerating = true;
            AudioClip clip = flyAudio[Random.Range(0, flyAudio.Count)];
            // Проигрываем звук
            audioSource.PlayOneShot(clip);
        }
        else if (Input.GetButtonUp("Fire1"))
        {
            //Скрываем эффект
            animator.Casting(SpellKind.JetPack, false);
            accelerating = false;
        }

        // определим мы сейчас летим или находимся на земле
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector3.down);
        // Within 2.65 units above a tile counts as walking on the ground; otherwise the hero
        // flies.
        if (hit.collider != null && hit.collider.tag == "Tile" && Vector3.Distance(hit.point, transform.position) < 2.65f)
        {
            Statistics.inJump = false;
            // если на земле - то идем пешком
            animator.Walking = true;
            animator.WalkType(SpellKind.None);
        }
        else
        {
            Statistics.inJump = true;
            // если с ранцем - то летим
            animator.WalkType(SpellKind.Flying);
            animator.Walking = false;
        }
    }

    void FixedUpdate()
    {
        GameState state = The.gameLogicFly.State;
        if (state == GameState.Started)
        {
            if (accelerating)
            {
                // Применяем ускорение
                Accelerate();
            }

            // устанавливаем скорость
            rigidbody2D.velocity = new Vector2(speed, rigidbody2D.velocity.y);

            // пока идет перезарядка - не стреляем
            if (shootCooldown > 0)
            {
                // Uses Time.deltaTime inside FixedUpdate, where Unity returns the fixed step.
                shootCooldown -= Time.deltaTime;
            }
                // если есть патроны и враг в зоне досягаемости
            else if (shells > 0 && CheckTargetInRange())
            {
                shells--;
                GameUI.Shells = shells;

                // устанавливаем задержка времени простоя
                shootCooldown = ShootCooldown;

                Shoot();
            }
        }
        else if (state == GameState.Ended)
        {
            // в случае окончания игры - убираем вертикальную скорость
            rigidbody2D.velocity = new Vector2(speed, 0);
        }
    }

    /// <summary>
    /// Ускорение при полете героя
    /// </summary>
    public void Accelerate()
    {
        // Applied every physics step while the button is held.
        rigidbody2D.AddForce(Vector2.up * 1500);
    }

    /// <summary>
    /// Проверка дистанции до врага - перед выстрелом
    /// </summary>
    /// <returns></returns>
    private bool CheckTargetInRange()
    {
        Vector3 pos = shootEmitter == null ? transform.position : shootEmitter.position;
        Vector2 screenRight = new Vector2(Screen.width, 0);
        // The world x of the screen's right edge limits the box cast.
        Vector3 o = Camera.main.ScreenToWorldPoint(screenRight);

        RaycastHit2D[] hits = Physics2D.BoxCastAll(pos, shootHitSize, 0, Vector2.right, o.x - pos.x);
        foreach (RaycastHit2D hit in hits)
        {
            if (hit.transform.tag == "Destroyable")
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Осуществление выстрела по выбранной цели
    /// </summary>
    private void Shoot()
    {
        if (shootPrefab == null)
        {
            Debug.Log("Jetpack.shootPrefab is empty!");
            return;
        }

        Vector3 pos = shootEmitter == null ? transform.position : shootEmitter.position;
        Object.Instantiate(shootPrefab, pos, Quaternion.identity);
    }

    /// <summary>
    /// Оживление героя после смерти - происходит вместе с реинициализацией
    /// </summary>
    public void Revive()
    {
        animator.Death = false;
        SetImmunity(2);
    }

    /// <summary>
    /// Остановка героя
    /// </summary>
    public override void Stop()
    {
        animator.Walking = false;
        animator.Idle = true;
    }

    /// <summary>
    /// Добавление патронов
    /// </summary>
    /// <param name="count">Кол-во патронов</param>
    public void AddShootingShells(int count)
    {
        shells += count;
        GameUI.Shells = shells;
    }
}
