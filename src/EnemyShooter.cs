/*
 * Ranged enemy that walks toward the player until it is within shootingRange. From then on, every
 * shootCooldown seconds, it hops back by retreatDistance and fires a BulletMover1 bullet aimed at
 * the player.
 */
using UnityEngine;

public class EnemyShooter : Enemy
{
    public float shootingRange;
    public float lastShootTime;
    public float shootCooldown;
    public GameObject bulletPrefab;
    public float bulletSpeed;
    [SerializeField] private float stopDistance = 1f;
    [Header("Дистанции")]
    [SerializeField] private float retreatDistance = 0.5f;
    [Header("Задержка")]
    [SerializeField] private float retreatCooldown = 1.5f;
    private float lastRetreatTime = -999f;

    void Update()
    {
        SearchPlayer();
    }

    private void SearchPlayer()
    {
        if (plr == null) return;

        float distance = Vector2.Distance(transform.position, plr.transform.position);

        // lastShootTime starts at its inspector value (0 by default), so the first shot comes once
        // Time.time reaches shootCooldown.
        if (distance <= shootingRange)
        {
            // Если в радиусе — проверяем перезарядку
            if (Time.time >= lastShootTime + shootCooldown)
            {
                Retreat(); // отступ и выстрел
                // This is stamped after Retreat, so the cooldown counts from this moment even when
                // Shoot returned early without a bullet.
                lastShootTime = Time.time; // фиксируем время последнего выстрела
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
        transform.Translate(retreatDir * retreatDistance);
        Shoot();
    }

    private void Shoot()
    {
        // With no prefab or no player nothing is fired, but Retreat has already moved the enemy.
        if (bulletPrefab == null || plr == null) return;

        // Вычисляем направление к игроку
        Vector3 directionToPlayer = plr.transform.position - transform.position;
        // Normalizing makes the bullet travel at exactly bulletSpeed, whatever the distance to the
        // player.
        Vector2 direction = directionToPlayer.normalized;

        // Спавним пулю чуть впереди врага
        Vector2 spawnPosition = (Vector2)transform.position + direction * 2f; // 2f — смещение перед врагом

        GameObject bullet = Instantiate(bulletPrefab, spawnPosition, Quaternion.identity);
        if (bullet.GetComponent<Rigidbody2D>() != null)
        {
            Debug.Log("ахуеть не null");
        }

        // Назначим движение пуле
        BulletMover1 mover = bullet.GetComponent<BulletMover1>();
        if (mover == null)
        {
            // A prefab without BulletMover1 still gets one. The lines below copy the enemy's
            // current damage and bulletSpeed onto the bullet when it is fired.
            mover = bullet.AddComponent<BulletMover1>();
        }

        mover.damage = this.damage;
        mover.speed = bulletSpeed;
        mover.direction = direction;
    }
}
