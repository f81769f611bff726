/*
 * When the combat scene starts, finds the persistent EnemyManager and starts its spawning.
 */
using UnityEngine;

public class CombatInitializer : MonoBehaviour
{
    private EnemyManager enemyManager;
    void Start()
    {
        enemyManager = FindAnyObjectByType<EnemyManager>();
        enemyManager.InCombat();
    }
}
