/*
 * Keeps the enemies the player has bought across scenes and runs each battle. Shop code adds
 * prefabs to enemyArray through AddNewEnemy. When the combat scene starts, InCombat spawns every
 * bought prefab at random arena points away from the player. Update returns to the shop once
 * spawning has finished and no Enemy-tagged object is left. balance is the shared currency that
 * shop buttons spend and melee hits add to.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyManager : MonoBehaviour
{
    public List<GameObject> enemyPrefabs;
    [SerializeField] public List<GameObject> enemyArray;
    [SerializeField] public List<GameObject> enemyArrayInCombat;
    public GameManager gameManager;
    /// <summary>
    /// Inspector values override these field defaults.
    /// </summary>
    [SerializeField] public int maxEnemies = 300;
    public int balance = 50;
    public float spawnRate;
    [Header("Границы спавна")]
    [SerializeField] private Vector2 arenaMin = new Vector2(-8f, -5f); 
    [SerializeField] private Vector2 arenaMax = new Vector2(8f, 5f);   
    [Header("Минимальное расстояние до игрока")]
    [SerializeField] private float minSpawnDistanceToPlayer = 3f;
    [Header("Игрок")]
    [SerializeField] private Transform player;
    private bool inCombat = false;

    public void Initialize()
    {
        DontDestroyOnLoad(this);
        for (int i = 0; i < maxEnemies; i++)
        {
            Enemy enemyScript = enemyPrefabs[0].GetComponent<Enemy>();

        }

    }

    public void Update()
    {
        var enemies = GameObject.FindGameObjectsWithTag("Enemy");
        // inCombat turns true only after SpawnRoutine has placed every enemy, so an empty field
        // between spawns does not end the battle. Resetting it makes the shop load only once.
        if ((enemies.Length == 0) && (inCombat == true) && SceneManager.GetActiveScene().name == "Combat")
        {
            gameManager.LoadShop();
            inCombat = false;
        }
    }

    // Мелкая функция, чтобы добавить врага
    public void AddNewEnemy(string enemyType)
    {
        if (enemyArray.Count < maxEnemies) // Проверяем, не достигнут ли максимум
        {
            foreach (var enemyPrefab in enemyPrefabs)
            {
                if (enemyPrefab.GetComponent<Enemy>().enemyType == enemyType)
                {
                    // The prefab itself is stored, not an instance. Only the first prefab with a
                    // matching type is added, and an unknown type adds nothing and logs nothing.
                    enemyArray.Add(enemyPrefab);
                    Debug.Log("Added new enemy of type: " + enemyType);
                    return; // Нашли и добавили — выходим
                }
            }
        }
        else
        {
            Debug.Log("Max enemies reached!");
        }
    }
    // Функция, чтобы увеличить лимит врагов
    private void IncreaseMaxEnemies(int maxToIncrease)
    {
        maxEnemies += maxToIncrease;
    }

    public void InCombat()
    {
        // Both fields now refer to the same list.
        enemyArrayInCombat = enemyArray;
        StartCoroutine(SpawnRoutine());
        Debug.Log("Монстры кончились!");
    }
    IEnumerator SpawnRoutine()
    {
        // Spawns in list order and waits spawnRate seconds after each one. Example: 3 enemies with
        // spawnRate 1 spawn at about 0, 1 and 2 seconds, and inCombat turns true near 3 seconds.
        // An empty list sets it at once.
        int counter = enemyArrayInCombat.Count;
        int enemyToSpawn = 0;
        while (counter > 0)
        {
            Vector2 spawnPos = GetRandomSpawnPosition();
            Instantiate(enemyArrayInCombat[enemyToSpawn],spawnPos, Quaternion.identity); 
            counter -= 1;
            enemyToSpawn += 1;
            yield return new WaitForSeconds(spawnRate);
        }
        inCombat = true;
    }

    Vector2 GetRandomSpawnPosition()
    {
        // Up to 50 random points in the arena rectangle are tried, and the first one at least
        // minSpawnDistanceToPlayer from the player is used. Otherwise the centre is used, which is
        // (0, 0) for the default bounds.
        player = GameObject.FindGameObjectsWithTag("Player")[0].transform;
        int maxAttempts = 50;
        for (int i = 0; i < maxAttempts; i++)
        {
            float randomX = Random.Range(arenaMin.x, arenaMax.x);
            float randomY = Random.Range(arenaMin.y, arenaMax.y);
            Vector2 spawnPoint = new Vector2(randomX, randomY);

            // Если игрок существует, проверяем расстояние
            if (player == null || Vector2.Distance(spawnPoint, player.position) >= minSpawnDistanceToPlayer)
            {
                return spawnPoint;
            }
        }

        Debug.LogWarning("Не удалось найти точку вдали от игрока, спавн в центре арены");
        return (arenaMin + arenaMax) / 2; // центр арены
    }
    public Dictionary<string, int> CountEnemyTypes()
    {
        // Counts bought enemies per type, starting Melee and Shooter at zero; any other enemyType
        // makes the indexer throw KeyNotFoundException.
        Dictionary<string, int> typeCounts = new Dictionary<string, int>
    {
        { "Melee", 0 },
        { "Shooter", 0 }
    };

        foreach (var enemyObj in enemyArray)
        {
            Enemy enemy = enemyObj.GetComponent<Enemy>();
            typeCounts[enemy.enemyType]++;
        }

        return typeCounts;
    }

    public static string DictionaryToString<TKey, TValue>(Dictionary<TKey, TValue> dict)
    {
        // Writes one "key: value" line per entry, joined by newlines, so Melee 2 and Shooter 1
        // become two lines.
        return string.Join("\n", dict.Select(kvp => $"{kvp.Key}: {kvp.Value}"));
    }

}
