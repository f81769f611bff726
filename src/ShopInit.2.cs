using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ShopInit : MonoBehaviour
{
    public EnemyManager enemyManager;
    public GameManager gameManager;
    public List<GameObject> enemyPrefabs;
    public TextMeshProUGUI balance;
    public TextMeshProUGUI meleeIcon;
    public TextMeshProUGUI shooterIcon;
    public Dictionary<string, int> counter;
    void Start()
    {
        // Requires objects tagged "EnemyManager" and "GameManager" with those components.
        enemyManager = GameObject.FindGameObjectWithTag("EnemyManager").GetComponent<EnemyManager>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    private void Update()
    {
        // Recounted every frame. The indexers throw if CountEnemyTypes returns no "Melee" or
        // "Shooter" key.
        counter = enemyManager.CountEnemyTypes();
        meleeIcon.text = counter["Melee"].ToString();
        shooterIcon.text = counter["Shooter"].ToString();
        balance.text = $"{enemyManager.enemyArray.Count} / {enemyManager.maxEnemies}";
    }
}
