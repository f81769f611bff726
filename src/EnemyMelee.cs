/*
 * Melee enemy that walks straight at the player. Once within stopDistance, it jumps back and
 * strikes, at most once per retreatCooldown.
 */
using UnityEngine;

public class EnemyMelee : Enemy
{
    [SerializeField] private float stopDistance = 1f;
    [Header("Дистанции")]
    [SerializeField] private float retreatDistance = 0.5f;
    [Header("Задержка")]
    [SerializeField] private float retreatCooldown = 1.5f;
    /// <summary>
    /// Starting far in the past lets the first strike land as soon as the player is in range.
    /// </summary>
    private float lastRetreatTime = -999f;

    void Update()
    {
        SearchPlayer();
    }

    private void SearchPlayer()
    {
        if (plr == null) return;

        float distance = Vector2.Distance(transform.position, plr.transform.position);

        if (distance <= stopDistance)
        {
            // Если в радиусе — проверяем перезарядку
            if (Time.time >= lastRetreatTime + retreatCooldown)
            {
                Retreat(); // отступ и атака
            }
            return;
        }

        // Иначе идём к игроку
        Vector2 direction = (plr.transform.position - transform.position).normalized;
        transform.Translate(direction * moveSpeed * Time.deltaTime);
    }

    private void Retreat()
    {
        lastRetreatTime = Time.time;

        Vector2 retreatDir = (transform.position - plr.transform.position).normalized;
        // A one-off jump of retreatDistance units away from the player, not scaled by frame time.
        transform.Translate(retreatDir * retreatDistance);
        Attack();
    }
    private void Attack()
    {
        // Each hit also adds the enemy's damage to the shared balance; for example, damage 5
        // landing twice adds 10.
        manager.balance += this.damage;
        plr.GetComponent<PlayerInCombat>().DecreaseHealth(this.damage);
    }
}
