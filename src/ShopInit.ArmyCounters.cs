/*
 * Refreshes the army counters every frame: melee and shooter counts from the enemy manager's type
 * tally, and current against maximum army size; the tally must contain both keys.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public partial class ShopInit : MonoBehaviour
{
    public TextMeshProUGUI balance;
    public TextMeshProUGUI meleeIcon;
    public TextMeshProUGUI shooterIcon;
    public Dictionary<string, int> counter;
    private void Update()
    {
        counter = enemyManager.CountEnemyTypes();
        meleeIcon.text = counter["Melee"].ToString();
        shooterIcon.text = counter["Shooter"].ToString();
        balance.text = $"{enemyManager.enemyArray.Count} / {enemyManager.maxEnemies}";
    }
}
