using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UIElements;

public class ShopInit : MonoBehaviour
{
    public EnemyManager enemyManager;
    public GameManager gameManager;
    public List<GameObject> enemyPrefabs;


    void Start()
    {
        gameManager = FindAnyObjectByType<GameManager>();
        enemyManager = FindAnyObjectByType<EnemyManager>();
    }

}
