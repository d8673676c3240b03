/*
 * Spawns an endless row of platforms ahead of this object. When the newest platform has moved far
 * enough left, Update takes a random platform from one of the pools and places it a random gap and
 * height away. It may also add coins, a power-up and a single dead owl with a tinted crystal.
 * Start sets the coin odds from the coin upgrade level, and each new height is drawn around the
 * previous one.
 */
using UnityEngine;

public class PlatformGenerator : MonoBehaviour
{
    public float coinHeight;
    public float powerUpHeight;
    public float maxHeightVaryUpwards, maxHeightVaryDownwards;
    public float distanceBetweenMin;
    public float distanceBetweenMax;
    /// <summary>
    /// These are cumulative thresholds on a 1 to 100 roll, expected in the order 3 ≤ 2 ≤ 1. Start
    /// overwrites whatever values are set here.
    /// </summary>
    public int CoinProbability1 = 40;
    public int CoinProbability2 = 15;
    public int CoinProbability3 = 5;
    /// <summary>
    /// A percent per platform. Update rolls 1 to 100/value, so 1 gives a 1 in 100 chance and 3
    /// gives 1 in 33. A value of zero would divide by zero.
    /// </summary>
    public int PowerUpSpawnProbability = 1;

    public UpgradesData upgradesData;

    public PlayerScript playerScript;
    public AyaCapturedScript ayaCapturedScript;

    //Prefab of the dead owl that is going to appear after the player saved the villager
    public GameObject deadOwl;
    public GameObject crystal;
    public Color[] colorsOfCrystal;


    public ObjectPooler[] platformPools;
    public ObjectPooler[] powerUpPools;
    public ObjectPooler Coins;


    private GameObject platform;
    private float platformWidth;
    private float platformOffset;
    private float heightVary;
    private float distanceBetween;
    private int platformSelector;
    private int powerUpSelector;
    private float lastHeight;
    bool alreadySpawnedDeadOwl;

    private BoxCollider2D platCol;

    private void Start()
    {
        SetCoinsProbabilities();
    }

    // Update is called once per frame
    void Update()
    {

        // This is true on the first frame, and after that once the current platform's x plus half
        // its width lies left of the generator.
        if (platform == null || platform.transform.position.x + platformWidth / 2 < transform.position.x)
        {
            // With lastHeight 2, a downward limit of 1 and an upward limit of 1.5, the next height
            // lands between 1 and 3.5.
            heightVary = Random.Range(lastHeight - maxHeightVaryDownwards, lastHeight + maxHeightVaryUpwards);
            distanceBetween = Random.Range(distanceBetweenMin, distanceBetweenMax);

            #region Select automatically a platform prefab from its pool for my seperate platform pooling script

            platformSelector = Random.Range(0, platformPools.Length);
            platform = platformPools[platformSelector].GetPooledObject();
            platCol = platform.GetComponent<BoxCollider2D>();
            platformWidth = platCol.size.x;
            platformOffset = platCol.offset.y;
            // Shifts the platform right by half its width plus the random gap. Subtracting the
            // collider's y offset puts the collider centre, not the pivot, at heightVary.
            platform.transform.position = transform.position + new Vector3(platformWidth / 2 + distanceBetween, heightVary - (platformOffset), 0f);
            platform.SetActive(true);

            // Coin Spawn Method
            int coinSpawn = Random.Range(1, 101);

            // Any roll at or under CoinProbability1 gets coins, and spawnCoins decides how many
            // from the same roll.
            if (coinSpawn <= CoinProbability1)
            {
                spawnCoins(platform, coinSpawn, platCol);
            }

            // PowerUp Spawn Method
            if (Random.Range(1, (100 / PowerUpSpawnProbability) + 1) == 1)
            {
                SpawnPowerUp(platform, platCol);
            }

            // Dead Owl Spawn Method
            if (!alreadySpawnedDeadOwl && playerScript.metersRunned > ayaCapturedScript.metersToReachAya && OptionsData.isAyaRescued)
            {
                // The flag set below limits this to one owl and one crystal per generator. Both
                // sit 0.1 above the collider's y offset.
                Instantiate(deadOwl, platform.transform.position + Vector3.up * (platCol.offset.y + 0.25f - 0.15f), Quaternion.identity);
                var crystalSpawn = Instantiate(crystal, platform.transform.position + Vector3.up * (platCol.offset.y + 0.25f - 0.15f), Quaternion.identity);
                crystalSpawn.GetComponent<SpriteRenderer>().color = colorsOfCrystal[Random.Range(0, colorsOfCrystal.Length)];
                alreadySpawnedDeadOwl = true;
            }

            // Stored after spawning so that the next platform's height range centres on this one.
            lastHeight = heightVary;

            #endregion
        }
    }

    /// <summary>
    /// The smallest threshold is checked first, so a roll earns the most coins it qualifies for. At
    /// level 0 (40/60/100), a roll of 30 gives three coins, 50 gives two and 80 gives one. Each
    /// extra coin steps one unit further right.
    /// </summary>
    void spawnCoins(GameObject platform, int coinSpawn, BoxCollider2D platCol)
    {
        if (coinSpawn <= CoinProbability3)
        {
            for (int i = 0; i < 3; i++)
            {
                GameObject newCoin = Coins.GetPooledObject();
                Vector3 spawnPosition = platform.transform.position + new Vector3(i, platCol.offset.y + 0.25f + coinHeight, 0f);
                newCoin.transform.position = spawnPosition;
                newCoin.SetActive(true);
            }
            return;
        }
        if (coinSpawn <= CoinProbability2)
        {
            for (int i = 0; i < 2; i++)
            {
                GameObject newCoin = Coins.GetPooledObject();
                Vector3 spawnPosition = platform.transform.position + new Vector3(i, platCol.offset.y + 0.25f + coinHeight, 0f);
                newCoin.transform.position = spawnPosition;
                newCoin.SetActive(true);
            }
            return;
        }
        if (coinSpawn <= CoinProbability1)
        {
            GameObject newCoin = Coins.GetPooledObject();
            Vector3 spawnPosition = platform.transform.position + Vector3.up * (platCol.offset.y + 0.25f + coinHeight);
            newCoin.transform.position = spawnPosition;
            newCoin.SetActive(true);
            return;
        }
    }


    /// <summary>
    /// Integer Random.Range excludes its upper bound, so the x offset is -1, 0 or 1.
    /// </summary>
    void SpawnPowerUp(GameObject platform, BoxCollider2D platCol)
    {
        powerUpSelector = Random.Range(0, powerUpPools.Length);
        GameObject newPowerUp = powerUpPools[powerUpSelector].GetPooledObject();
        Vector3 spawnPosition = platform.transform.position + new Vector3(Random.Range(-1, 2), platCol.offset.y + 0.25f + powerUpHeight, 0f);
        newPowerUp.transform.position = spawnPosition;
        newPowerUp.SetActive(true);
    }

    /// <summary>
    /// Every level sets CoinProbability1 to 100, so each platform gets at least one coin. Any level
    /// not listed uses level 0's values.
    /// </summary>
    void SetCoinsProbabilities()
    {
        switch (upgradesData.spawCoinLevel)
        {
            case 0:
                CoinProbability1 = 100;
                CoinProbability2 = 60;
                CoinProbability3 = 40;
                break;
            case 1:
                CoinProbability1 = 100;
                CoinProbability2 = 80;
                CoinProbability3 = 60;
                break;
            case 2:
                CoinProbability1 = 100;
                CoinProbability2 = 100;
                CoinProbability3 = 80;
                break;
            case 3:
                CoinProbability1 = 100;
                CoinProbability2 = 100;
                CoinProbability3 = 100;
                break;
            default:
                CoinProbability1 = 100;
                CoinProbability2 = 60;
                CoinProbability3 = 40;
                break;
        }
    }
}
