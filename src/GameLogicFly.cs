/*
 * Runs a side-scrolling fly level. It tracks distance covered from the current hero's speed,
 * spawns boosters, obstacles and coin waves at distance thresholds, recycles ground tiles ahead of
 * the hero, and keeps coin and life counts in the UI. State goes from Initializing in Awake to
 * Loaded in Start, and Update does distance work only while it is Started. Heroes report crashes
 * to Crash, which either swaps a non-jetpack hero back to the jetpack or spends a life, reloading
 * the scene at zero. Achievement events update the UI, and a reached goal ends the run and
 * advances to the next goal.
 */
using System;
using System.Collections.Generic;
using Achievements;
using UnityEngine;

public class GameLogicFly : MonoBehaviour
{
    /// <summary>
    /// Replaced in Awake by the heights of the UpperPlane and LowerPlane scene objects; boosters
    /// spawn at the lower one.
    /// </summary>
    public static float LowerLevelPlane = -1;
    public static float UpperLevelPlane = 3.3f;
    public const int CoinsPerLife = 100;
    public int obstacleIteration = 10;
    public float boosterSpawnDistance = 50;
    public float initialSpawnTime = 3;
    public float cannonSpawnDistance = 15;
    public float coinSpawnDistance = 20;
    public bool SocialPlatformActivated;
    public bool SocialPlaltformAuthenticated;

    /// <summary>
    /// Set in Awake and read by the static PlayMusic, which does nothing until it is set.
    /// </summary>
    private static GameLogicFly instance;
    public List<Achievements.Achievement> sessionAchievements = new List<Achievements.Achievement>();
    public List<Tile> Tiles;

    public List<GameObject> stalaktitesPrefabs;
    public List<GameObject> stalagmitePrefabs;
    public List<AudioClip> collectAudio;
    public AudioClip music;
    public GameObject stalaktiteSpawn;
    public Transform coinSpawner;
    public GameObject coinPrefab;
    public List<GameObject> coinPackPrefabs;
    public List<GameObject> jetpackObstaclePrefabs;
    public List<GameObject> copterObstaclePrefabs;
    public List<GameObject> zeppelinObstaclePrefabs;
    public List<GameObject> boostersPrefabs;
    public float distance = 0;
    public Hero currentHero;
    public GameState state;

    private int currentCollectAudio;
    /// <summary>
    /// Booster, coin-wave and obstacle thresholds, all measured in units of distance.
    /// </summary>
    private float nextBonusSpawn;
    private float nextCoinWaveSpawn;
    private float nextObstacleSpawn;
    private int coins = 0;
    /// <summary>
    /// Coins toward the next extra life. It drops by CoinsPerLife each time a life is granted,
    /// while coins keeps the run total.
    /// </summary>
    private int unspentCoins = 0;
    private Tile mostRight;
    private int lifes = 3;
    public bool clearStatistics;


    #region public

    public static void PlayMusic(AudioClip music, float volume)
    {
        if (instance != null)
        {
            // Reuses the AudioSource on this object or adds one, so repeated calls switch the
            // track instead of stacking sources.
            GameObject gameObject = instance.gameObject;
            AudioSource source = gameObject.GetComponent<AudioSource>();
            if (source == null)
            {
                source = gameObject.AddComponent<AudioSource>();
            }

            source.Stop();
            source.clip = music;
            source.loop = true;
            source.volume = volume;
            source.Play();
        }
    }

    public void Awake()
    {
        // Assigned before PlayMusic so that the static call finds this instance.
        instance = this;

        PlayMusic(music, 0.15f);
        // The achievement events are reached through the type, so OnDestroy removes these
        // handlers; otherwise a scene reload would leave them pointing at a destroyed instance.
        AchievementSystem.onGoalComplete += GoalReached;
        AchievementSystem.onAchievementComplete += AchievementDone;
        Statistics.ResetSession();
        sessionAchievements.Clear();

        The.gameLogicFly = this;
        state = GameState.Initializing;
        nextBonusSpawn = distance + boosterSpawnDistance;

        UpperLevelPlane = GameObject.Find("UpperPlane").transform.position.y;
        LowerLevelPlane = GameObject.Find("LowerPlane").transform.position.y;

        // Seeds the rightmost tile, which TeleportTiles uses as the anchor for recycled tiles.
        mostRight = GetMostRight();
        if (mostRight == null)
        {
            Debug.LogError("No tiles?");
        }
    }

    void OnDestroy()
    {
        AchievementSystem.onGoalComplete -= GoalReached;
        AchievementSystem.onAchievementComplete -= AchievementDone;
    }

    /// <summary>
    /// Текущее состояние игры
    /// </summary>
    public GameState State
    {
        get { return state; }
        set
        {
            Debug.Log("GameLogicFly.State " + state + "=>" + value);
            state = value;
            // Entering Started is what activates the current hero, whichever caller changes the
            // state.
            if (state == GameState.Started)
            {
                currentHero.gameObject.SetActive(true);
            }
        }
    }

    void Start()
    {
        if (!SocialPlatformActivated)
        {
            SocialPlatformActivated = true;
        }

        State = GameState.Loaded;
        coins = 0;
        unspentCoins = 0;
        // The first obstacle waits for distance 20, and later ones come every cannonSpawnDistance.
        nextObstacleSpawn = 20;
        nextCoinWaveSpawn = coinSpawnDistance;

        ShowCoins();
        ShowLifes();

        GameUI.instance.goal.SetAchievement(AchievementSystem.currentGoal);
        // Ignore Collisions Between Player and Player Projectiles
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Hero"), LayerMask.NameToLayer("HeroProjectiles"), true);
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Default"), LayerMask.NameToLayer("HeroProjectiles"), false);
    }

    void Update()
    {
        if (clearStatistics)
        {
            clearStatistics = false;
            Statistics.Reset();
        }
        // Runs before the state check, so tiles keep being recycled while the game is not started
        // or has ended.
        TeleportTiles();
        if (state != GameState.Started)
        {
            return;
        }

        float heroSpeed = currentHero != null ? currentHero.Speed : 0;
        // Distance is speed integrated over frame time: with speed 3, one second adds 3.
        distance += Time.deltaTime * heroSpeed;
        if (distance >= nextBonusSpawn)
        {
            // Booster timing restarts from the current distance. Obstacles and coin waves below
            // step on a fixed grid instead: with the defaults, obstacles come at 20, 35 and 50,
            // and coin waves at 20, 40 and 60.
            nextBonusSpawn = distance + boosterSpawnDistance;
            SpawnBoosters();
        }

        if (distance >= nextObstacleSpawn)
        {
            nextObstacleSpawn += cannonSpawnDistance;
            SpawnRandomObstacle();
        }

        if (distance >= nextCoinWaveSpawn)
        {
            nextCoinWaveSpawn += coinSpawnDistance;
            SpawnCoinWave();
        }

        Statistics.SetDistance((int)distance);

        GameUI.Score = (int)distance;
    }

    #endregion
    #region private

    /// <summary>
    /// Удаление всех препятствий и монет
    /// </summary>
    private void ClearLevel()
    {
        DynamicObject[] objects = FindObjectsOfType<DynamicObject>();
        foreach (DynamicObject o in objects)
        {
            Destroy(o.gameObject);
        }
    }

    /// <summary>
    /// Увеличение количества монет, расчет дополнительной жизни для каждых 100 монет
    /// </summary>
    /// <param name="count"></param>
    private void AddCoins(int count)
    {
        coins += count;
        unspentCoins += count;
        // One coin at 99 unspent makes 100, which resets the unspent count to 0 and adds a life.
        if (unspentCoins >= CoinsPerLife)
        {
            unspentCoins -= CoinsPerLife;
            lifes++;
            ShowLifes();
        }

        Statistics.AddCoin(count);
        ShowCoins();
    }

    private void ShowCoins()
    {
        GameUI.Coins = coins;
    }

    /// <summary>
    /// Показать текущее кол-во жизней
    /// </summary>
    private void ShowLifes()
    {
        GameUI.Lifes = lifes;
    }

    /// <summary>
    /// Генерация волны монет
    /// </summary>
    private void SpawnCoinWave()
    {
        GameObject coin = coinPackPrefabs[UnityEngine.Random.Range(0, coinPackPrefabs.Count)];
        Vector3 position = coinSpawner.position;
        Instantiate(coin, position, Quaternion.identity);
    }

    /// <summary>
    /// Генерация случайного препятствия
    /// </summary>
    private void SpawnRandomObstacle()
    {
        // Obstacles appear 20 units ahead of the hero at the height of the stalactite spawn.
        Vector3 position = new Vector3(currentHero.transform.position.x + 20, stalaktiteSpawn.transform.position.y);

        List<GameObject> prefabs = null;

        // Выбираем набор препятствий по типу текущего героя
        if (The.heroChanger.heroType == HeroType.Copter)
        {
            prefabs = copterObstaclePrefabs;
        }
        else if (The.heroChanger.heroType == HeroType.Zeppelin)
        {
            prefabs = zeppelinObstaclePrefabs;
        }
        else
        {
            prefabs = jetpackObstaclePrefabs;
        }

        // Unlocks prefabs in list order as distance grows. At distance 20 with obstacleIteration
        // 10 the limit is 2, so only the first two can be picked, because the upper bound of
        // integer Random.Range is exclusive.
        int maxObstacleType = Math.Min(prefabs.Count, (int)distance / obstacleIteration);
        GameObject prefab = prefabs[UnityEngine.Random.Range(0, maxObstacleType)];

        GameObject o = (GameObject)Instantiate(prefab);
        Obstacle obstacle = o.GetComponent<Obstacle>();

        // задаем позицию препятствия
        obstacle.ManualStart(position);
    }

    /// <summary>
    /// Перемещение тайлов при выходе их за пределы регеона
    /// </summary>
    private void TeleportTiles()
    {
        foreach (Tile t in Tiles)
        {
            // A tile counts as left behind once its right edge is more than 10 units behind the
            // hero.
            if (t.transform.position.x + t.GetWidth() + 10 < (currentHero.transform.position.x))
            {
                // Places the recycled tile against the rightmost tile's right edge, corrected by
                // both tiles' left offsets, then clears whatever the tile held.
                t.transform.position = new Vector3(mostRight.transform.position.x + mostRight.GetWidth() - mostRight.GetLeftOffset() + t.GetLeftOffset(), t.transform.position.y);
                t.ClearTile();
            }
            // Updated inside the loop, so a tile moved earlier in the same pass becomes the anchor
            // for the next one.
            if (mostRight == null || mostRight.transform.position.x < t.transform.position.x)
            {
                mostRight = t;
            }
        }
    }

    /// <summary>
    /// Определение правайшего тайла
    /// </summary>
    /// <returns>Самый правый тайл</returns>
    private Tile GetMostRight()
    {
        // Returns null for an empty list, which Awake reports as an error.
        float maxx = float.NegativeInfinity;
        Tile maxt = null;
        foreach (Tile t in Tiles)
        {
            if (t.transform.position.x > maxx)
            {
                maxx = t.transform.position.x;
                maxt = t;
            }
        }

        return maxt;
    }

    /// <summary>
    /// Генерация бонусов (жизни, пулемет и т.д.)
    /// </summary>
    private void SpawnBoosters()
    {
        // Values 0, 1 and 2 out of 0 to 9 pass, so a booster spawns on about 30% of checks. It is
        // placed 20 units ahead at the lower plane and 2 units lower on z.
        if (UnityEngine.Random.Range(0, 10) < 3)
        {
            int id = UnityEngine.Random.Range(0, boostersPrefabs.Count);
            GameObject g = Instantiate(boostersPrefabs[id]) as GameObject;

            Vector3 pos = currentHero.transform.position;
            g.transform.position = new Vector3(pos.x + 20, LowerLevelPlane, pos.z - 2);
        }
    }

    public void Crash()
    {
        // Crashes in any other state are ignored.
        if (State == GameState.Started || State == GameState.Crashing)
        {
            JetPack jetpack = currentHero as JetPack;
            // Если герой не jetpack - то будем делать его jetpack - ом
            if (jetpack == null)
            {
                // Switching the hero updates currentHero, so the immunity below goes to the
                // jetpack.
                The.heroChanger.SetCurrentHero(HeroType.JetPack);

                // подключим режим бессмертия
                currentHero.SetImmunity(2f);
            }
            else
            {
                Statistics.Died();
                // Reviving keeps the run going at the cost of a life. With no lives left, the
                // scene is reloaded, which resets the whole level.
                if (lifes > 0)
                {
                    jetpack.Revive();
                    lifes--;
                    ShowLifes();
                    State = GameState.Started;
                }
                else
                {
                    State = GameState.Ended;
                    // завершая игру начнем её сначала
                    Application.LoadLevel(Application.loadedLevel);
                }
            }
        }
    }

    public void CoinCollected()
    {
        // Cycles through the collect clips in order: with three clips it plays 0, 1, 2, 0 and so
        // on.
        if (collectAudio.Count <= currentCollectAudio)
        {
            currentCollectAudio = 0;
        }

        AudioClip clip = collectAudio[currentCollectAudio++];
        AudioSources.Play(AudioSourceType.Coin, clip);
        AddCoins(1);
    }

    /// <summary>
    /// Выполнение достижения
    /// </summary>
    /// <param name="ac">достижение</param>
    private void AchievementDone(Achievements.Achievement ac)
    {
        Debug.Log("Achievement done: " + ac.id);
        GameUI.instance.ShowAchievement(ac);
        // Also kept in sessionAchievements for the rest of this run; Awake clears that list.
        GooglePlayPlugin.UnlockAchievement(ac.locale);
        sessionAchievements.Add(ac);
    }

    /// <summary>
    /// Выполнение задания
    /// </summary>
    /// <param name="ac">задание</param>
    private void GoalReached(Achievement ac)
    {
        Debug.Log("Goal Reached: " + ac.id);
        // Ends the run before clearing the level so that Update stops spawning. After that, the
        // goal index is advanced, saved and the next goal is looked up.
        State = GameState.Ended;
        currentHero.Stop();
        ClearLevel();

        GameUI.instance.ShowMissionComplete();
        // переходим к выполнению следующего задания
        Statistics.currentGoal++;
        Statistics.Save();
        AchievementSystem.FindCurrentGoal();
    }

    #endregion
}
