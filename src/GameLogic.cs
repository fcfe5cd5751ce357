/*
 * Runs the endless cave level. In each Started frame it scrolls the tiles and the spawned
 * obstacles left at the hero's speed, moves tiles that fall behind the bird to the right end,
 * spawns obstacle pairs and coin waves on timers, and scores when a bottom obstacle passes the
 * bird. The State setter is the one place that shifts the timers after a pause, saves the high
 * score and restarts the bird. Crash spends a life to revive the bird, or ends the game and
 * reloads the level. Collected coins buy extra lives.
 */
using System;
using System.Collections.Generic;
using Achievements;

using UnityEngine;
using System.Collections;

public class GameLogic : MonoBehaviour
{
    public List<GameObject> Tiles;
    /// <summary>
    /// Every spawned top and bottom obstacle; MoveStalaktites moves them and prunes them.
    /// </summary>
    private List<GameObject> Stalaktites = new List<GameObject>();
    public List<GameObject> stalaktitesPrefabs;
    public List<GameObject> stalagmitePrefabs;
    public List<AudioClip> collectAudio;
    private int currentCollectAudio = 0;
    public GameObject bird;
    public GameObject stalaktiteSpawn;
    public GameObject coinPrefab;
    public Hero currentHero;

    /// <summary>
    /// Summed width of the "cave-wallShadowUP" renderers in the first tile; used as the spacing
    /// when a tile is moved to the right end.
    /// </summary>
    private float sizeX;
    private float nextStalaktiteSpawn;

    private float nextCoinWaveSpawn;

    public float spawnTime = 3.0f;
    public float coinSpawnTimeDelay = 7.0f;

    public float initialSpawnTime = 3.0f;

    public GameState state;
    
    /// <summary>
    /// Each revive in Crash uses one; at 0 the next crash ends the game.
    /// </summary>
    private int lifes = 3;

    public static bool SocialPlatformActivated;
    public static bool SocialPlaltformAuthenticated;

    private int coins = 0;
    
    
    /// <summary>
    /// A static constructor runs once, so the handler is added once rather than on every scene
    /// load.
    /// </summary>
    static GameLogic()
    {
        AchievementSystem.onGoalComplete += AchievementDone;
    }

    public void Awake()
    {
        The.gameLogic = this;
        state = GameState.Initializing;
    }

    public GameState State
    {
        get { return state; }
        set 
        {
			// Leaving Started records the time. Re-entering Started pushes both spawn timers
			// forward by the time spent outside it. E.g. paused at 10 s and resumed at 14 s, a
			// coin wave due at 12 s becomes due at 16 s.
			if (state == GameState.Started && value  != GameState.Started) {
                pauseTime = Time.time;
			}
			if (state != GameState.Started && value  == GameState.Started) {
				float diff = Time.time - pauseTime;
                nextCoinWaveSpawn += diff;
                nextStalaktiteSpawn += diff;
			}
            // The high score is compared and stored only on the change into Ended.
            if (state != GameState.Ended && value == GameState.Ended) {
                if (The.ui.Score > PlayerPrefs.GetInt ("HighScore", 0)) {
                    PlayerPrefs.SetInt ("HighScore", The.ui.Score);
                }
            }
            state = value;
            // Every assignment of Started, including the one after a revive, sets the score back
            // to 0 and makes the bird accelerate again.
            if (state == GameState.Started) {
                The.ui.Score = 0;
                this.bird.SetActive (true);
                this.bird.GetComponent<FlyController>().Accelerate ();    
            }
        }
    }

    public int Coins
    {
        get { return coins; }
        set
        {
            coins = value;
            // Only an assignment that lands exactly on 30 turns coins into an extra life and
            // resets them to 0. The setter also refreshes the text, which is why Crash assigns
            // Coins to itself.
            if (coins == 30)
            {
                coins = 0;
                lifes++;
            }

            The.ui.coinsText.text = "realCoins: " + coins + "    Lifes: " + lifes;
        }
    }

	private float pauseTime;

    // Use this for initialization
    void Start()
    {
        Statistics.ResetSession();

		if (!SocialPlatformActivated) {
            SocialPlatformActivated = true;
        }

        // The time outside Started is counted from here, not from the start of the game.
        pauseTime = Time.time;
        this.State = GameState.Loaded;
        // The timers are set after the State change, so the first obstacles come 3 s and the first
        // coins 5 s after Start.
        this.nextStalaktiteSpawn = Time.time + 3.0f;
		this.nextCoinWaveSpawn = Time.time + 5.0f;

        GameObject groundObject = Tiles[0];
        Renderer[] renderers = groundObject.GetComponentsInChildren<Renderer>();


        foreach (Renderer renderer in renderers)
        {
            if (renderer.name == "cave-wallShadowUP")
            {
                this.sizeX += renderer.bounds.size.x;
            }
        }

        Coins = 0;
    }

    void Update()
    {
        if (this.State != GameState.Started)
        {
            return;
        }

        // Starting at negative infinity makes MoveTiles return the x of the rightmost tile after
        // the move.
        float x = float.NegativeInfinity;
        x = MoveTiles(x);
        MoveStalaktites();
        CheckStalaktiteSpawn();
        // Must follow MoveTiles, because it uses that rightmost x. A tile more than 20 units
        // behind the bird moves to x + sizeX and loses its coins. E.g. tiles at -25, -5 and 15,
        // bird at 0 and sizeX 20: the -25 tile moves to 35.
        GameObject mostRight = TeleportTiles(x);
        SpawnCoins(mostRight);

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    private void SpawnCoins(GameObject mostRight)
    {
		if (nextCoinWaveSpawn < Time.time) {
			StartCoroutine(SpawnCoinWave(mostRight));
	        // The next due time is counted from the old due time, not from now.
	        this.nextCoinWaveSpawn += this.coinSpawnTimeDelay;
		}
    }

    /// <summary>
    /// Spawns ten coins half a second apart at the spawn x. Each coin is parented to the tile that
    /// was rightmost when the wave began, so it scrolls with that tile. There is a one-in-three
    /// chance per coin that y drifts by up to one unit either way.
    /// </summary>
    private System.Collections.IEnumerator SpawnCoinWave(GameObject attachParent)
    {
		float random = UnityEngine.Random.Range(0f, 5f);
		float startingYPos = stalaktiteSpawn.transform.position.y + random;
		for (int i = 0; i < 10; i++) {
            GameObject newCoin = Instantiate(this.coinPrefab,
				new Vector3(stalaktiteSpawn.transform.position.x, startingYPos, stalaktiteSpawn.transform.position.z - 1), Quaternion.identity) as GameObject;
            newCoin.transform.parent = attachParent.transform;
			if (UnityEngine.Random.Range(0, 3) == 0) {
				startingYPos += UnityEngine.Random.Range(-1f, 1f);
			}
            yield return new WaitForSeconds(0.5f);
        } 
    }
    
    private GameObject TeleportTiles(float x)
    {
        GameObject mostRight = null;

        foreach (GameObject tile in Tiles)
        {
            if (tile.transform.position.x + 20f < bird.transform.position.x)
            {
                tile.transform.position = new Vector3(x + this.sizeX, tile.transform.position.y);

                ClearCoins(tile);
            }

            if (mostRight == null || mostRight.transform.position.x < tile.transform.position.x)
            {
                mostRight = tile;
            }
        }
        return mostRight;
    }

    private void MoveStalaktites()
    {
        List<GameObject> stalaktitesToRemove = new List<GameObject>();
        float speed = currentHero != null ? currentHero.Speed : 0;
        foreach (GameObject g in Stalaktites)
        {
            float newX = g.transform.position.x - speed * Time.deltaTime;

            // A point is scored when a Bottom obstacle's x crosses the bird's x in this frame.
            // Only bottom pieces carry the tag, so each pair scores once.
            if (g.tag == "Bottom")
            {
                if (newX < bird.transform.position.x)
                {
                    if (g.transform.position.x >= bird.transform.position.x)
                    {
                        The.ui.Score++;
                    }
                }
            }

            g.transform.position = new Vector3(newX, g.transform.position.y, -3.0f);

            if (g.transform.position.x + 20f < bird.transform.position.x)
            {
                stalaktitesToRemove.Add(g);
            }
        }

        // Removal happens after the loop, because changing Stalaktites inside its foreach would
        // throw.
        foreach (GameObject g in stalaktitesToRemove)
        {
            this.Stalaktites.Remove(g);
            GameObject.Destroy(g.gameObject);
        }
    }

    private float MoveTiles(float x)
    {
        float speed = currentHero != null ? currentHero.Speed : 0;
        foreach (GameObject tile in Tiles)
        {
            tile.transform.position = new Vector3(tile.transform.position.x - speed * Time.deltaTime, tile.transform.position.y);

            if (tile.transform.position.x > x)
            {
                x = tile.transform.position.x;
            }
        }
        return x;
    }

    private void ClearCoins(GameObject tile)
    {
        foreach (Transform child in tile.transform)
        {
            if (child.tag == "Coin")
            {
                GameObject.Destroy(child.gameObject);
            }
        }
    }

    private void CheckStalaktiteSpawn()
    {
        if (this.nextStalaktiteSpawn < Time.time)
        {
            int top = UnityEngine.Random.Range(0, stalaktitesPrefabs.Count);
            int bottom = UnityEngine.Random.Range(0, stalagmitePrefabs.Count);

            // Both pieces share this offset, and the top sits 7 units above the bottom, so the gap
            // keeps its height while its position varies.
            float offsetY = UnityEngine.Random.Range(-1.7f, 1.7f);

            GameObject stalagmite = Instantiate(stalagmitePrefabs[bottom]) as GameObject;
            stalagmite.tag = "Bottom";

            var bottomPosition = new Vector3(stalaktiteSpawn.transform.position.x,
                                   stalaktiteSpawn.transform.position.y + offsetY, stalaktiteSpawn.transform.position.z);
            stalagmite.transform.position = bottomPosition;

            this.Stalaktites.Add(stalagmite);

            // The next pair comes from initialSpawnTime minus one to initialSpawnTime plus one
            // second later; with the default of 3 that is 2 to 4 s.
            spawnTime = this.initialSpawnTime + UnityEngine.Random.Range(-1f, 1f);
            this.nextStalaktiteSpawn = Time.time + spawnTime;

            GameObject stalaktite = Instantiate(stalaktitesPrefabs[top]) as GameObject;

            var topPosition = new Vector3(stalaktiteSpawn.transform.position.x,
                                  stalaktiteSpawn.transform.position.y + offsetY + 7f, stalaktiteSpawn.transform.position.z);
            stalaktite.transform.position = topPosition;
            this.Stalaktites.Add(stalaktite);
            this.nextStalaktiteSpawn = Time.time + spawnTime;
        }
    }

    public void Crash()
    {
        // Crash acts only in Started or Crashing. Assigning Ended before the reload stores the
        // high score.
        if (State == GameState.Started || State == GameState.Crashing)
        {
            if (lifes > 0)
            {
                Revive();
                lifes--;
                Coins = Coins;
                State = GameState.Started;
            }
            else
            {
                State = GameState.Ended;
                Application.LoadLevel(Application.loadedLevel);
            }
        }
    }

    private void Revive()
    {
        bird.GetComponent<FlyController>().Revive();
    }

    public void CoinCollected(Collider2D d)
    {
        // The index wraps so the clips play in turn. An empty collectAudio throws at index 0.
        if (collectAudio.Count <= currentCollectAudio)
        {
            currentCollectAudio = 0;
        }
        AudioClip clip = collectAudio[currentCollectAudio++];
        audio.PlayOneShot(clip);
        this.Coins++;
    }

    static void AchievementDone(Achievement ac)
    {
        Debug.Log("Achievement done: " + ac.id);
    }
}
