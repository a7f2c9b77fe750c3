/*
 * Runs a robot battle level. An intro cut-scene plays with the live environment and traffic
 * hidden, and then the first enemy wave spawns. Each later wave spawns when GamePlayManager raises
 * RoundCleared. A wave picks a random enemy count and a spawn point for each enemy, trying to
 * avoid the previous wave's points. It reports the count through SetEnemiesToKill and then
 * instantiates the prefab at each chosen point.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RobotBattleHandler : MonoBehaviour {

    public delegate void EnemiesCount(int count);
    public static event EnemiesCount SetEnemiesToKill;

    public GameObject enemyPrefab;
    public GameObject[] spawnPositions;
    public int minimumEnemiesToSpawn;
    public int maximumEnemiesToSpawn;

    public int[] lastSpawnPosition;
    /// <summary>
    /// Starts at 1, so the first wave avoids whatever lastSpawnPosition[0] holds.
    /// </summary>
    private int lastEnemiesCount=1;
    public int numberOfEnemiesToSpawn;
    public int[] newPositions;
    private bool positionMatched;

    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;

    public GameObject cutScene;
    public float group2ActiveTime;
    public float cutSceneLength;
    public GameObject[] group2Objects;
    public GameObject liveEnvironment;
    public GameObject traffic;

    // Use this for initialization
    void Start () {
        StartCoroutine(HandlerCutScene());
	}
    void OnEnable()
    {
        GamePlayManager.RoundCleared += ManageEnemies;
    }
    void OnDisable()
    {
        GamePlayManager.RoundCleared -= ManageEnemies;
    }
    void SelectSpawnPositions()
    {
        positionMatched = true;
        // The int overload of Random.Range excludes its upper bound, so with minimum 2 and maximum
        // 5 a wave has 2, 3 or 4 enemies.
        numberOfEnemiesToSpawn = Random.Range(minimumEnemiesToSpawn, maximumEnemiesToSpawn);

        for (int count = 0; count < numberOfEnemiesToSpawn; count++)
        {
            newPositions[count] = Random.Range(0, spawnPositions.Length);
            positionMatched = true;

            // With no position left outside the last wave's, the first pick stands.
            while (positionMatched == true && lastEnemiesCount < spawnPositions.Length)
            {
                // Any match rerolls the pick and rescans the list. Example: the last wave used 1
                // and 3, a pick of 3 matches and rerolls to 0, and 0 matches neither, so the loop
                // ends. Picks within one wave are not compared with each other.
                for (int count1 = 0; count1 < lastEnemiesCount; count1++)
                {
                    if (newPositions[count] == lastSpawnPosition[count1])
                    {
                        positionMatched = true;
                        newPositions[count] = Random.Range(0, spawnPositions.Length);
                        break; 
                    }
                    else
                    {
                        positionMatched = false;
                    }
                }
            }
        }
        for (int count =0;count< numberOfEnemiesToSpawn;count++)
        {
            lastSpawnPosition[count] = newPositions[count];
        }
        lastEnemiesCount = numberOfEnemiesToSpawn;

        if (SetEnemiesToKill != null)
            SetEnemiesToKill(numberOfEnemiesToSpawn);

    }
    void SpawnEnemy()
    {
        for (int count = 0; count < numberOfEnemiesToSpawn; count++)
        {
            Instantiate(enemyPrefab, spawnPositions[newPositions[count]].transform.position, spawnPositions[newPositions[count]].transform.rotation);
        }
    }
    public void ManageEnemies()
    {
        SelectSpawnPositions();
        SpawnEnemy();
    }

    /// <summary>
    /// group2Objects appear group2ActiveTime seconds in, and the first wave spawns cutSceneLength
    /// seconds after that.
    /// </summary>
    IEnumerator HandlerCutScene()
    {
        liveEnvironment.SetActive(false);
        traffic.SetActive(false);
        yield return new WaitForSeconds(group2ActiveTime);
        for (int count = 0; count < group2Objects.Length; count++)
        {
            group2Objects[count].SetActive(true);
        }
        yield return new WaitForSeconds(cutSceneLength);
        ManageEnemies();
        cutScene.SetActive(false);
        if (ShowLevelObjective != null)
            ShowLevelObjective();
        liveEnvironment.SetActive(true);
        traffic.SetActive(true);
    }
}
