/*
 * Gives shop-scene UI scripts one place to reach the persistent GameManager and EnemyManager, and
 * the list of enemy prefabs offered for sale.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public partial class ShopInit : MonoBehaviour
{
    public EnemyManager enemyManager;
    public GameManager gameManager;
    public List<GameObject> enemyPrefabs;


    void Start()
    {
        gameManager = FindAnyObjectByType<GameManager>();
        enemyManager = FindAnyObjectByType<EnemyManager>();

        // Requires objects tagged "EnemyManager" and "GameManager" with those components.
        enemyManager = GameObject.FindGameObjectWithTag("EnemyManager").GetComponent<EnemyManager>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

}
