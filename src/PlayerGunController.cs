/*
 * Aims and fires at the nearest "Enemy"-tagged object each frame: the gun is placed on a circle of
 * orbitRadius around the player facing the target and rotated by a sprite offset, and shots spawn
 * on a cooldown derived from fireRate. Bullets get either a Rigidbody2D velocity or a BulletMover
 * that takes its damage from the player's stats dictionary.
 */
using UnityEngine;

public class PlayerGunController : MonoBehaviour
{
    [Header("Пистолет")]
    public Transform gunTransform;       // Дочерний объект с SpriteRenderer и косточкой под дулом
    public float orbitRadius = 1.5f;     // Расстояние от игрока до центра пистолета

    [Header("Стрельба")]
    public GameObject bulletPrefab;      // Префаб пули с Rigidbody2D + Collider2D
    public float fireRate = 0.5f;        // Выстрелов в секунду
    public float bulletSpeed = 10f;

    [SerializeField] private EnemyManager enemyManager;
    PlayerInCombat plrInCombat;

    private GameObject nearestEnemy;
    private float fireCooldown;
    private void Start()
    {
        if (enemyManager == null)
        {
            enemyManager = FindAnyObjectByType<EnemyManager>();
        }
        // The BulletMover branch of Fire reads plrInCombat.plr, so a PlayerInCombat must exist and
        // its Player must be initialized.
        plrInCombat = FindAnyObjectByType<PlayerInCombat>();
    }

    private void Update()
    {
        FindNearestEnemy();

        if (nearestEnemy == null)
        {
            // The cooldown keeps draining while idle but stops at 0, so the first shot fires on
            // the frame a target appears.
            fireCooldown = Mathf.Max(0, fireCooldown-Time.deltaTime);
            return;
        }

        // Направление к врагу
        Vector2 direction = ((Vector2)nearestEnemy.transform.position - (Vector2)transform.position).normalized;
        // Example: an enemy straight above gives direction (0, 1) and angle 90, and with
        // spriteBaseAngle 90 the gun is rotated to 180.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        // Позиция центра пистолета — по окружности вокруг игрока
        gunTransform.position = (Vector2)transform.position + direction * orbitRadius;

        // Поворот спрайта = угол + поправка от кости (если нужно)
        gunTransform.rotation = Quaternion.Euler(0f, 0f, angle + spriteBaseAngle);

        // Стрельба (перезарядка)
        fireCooldown -= Time.deltaTime;
        if (fireCooldown <= 0f)
        {
            Fire(direction);
            // fireRate is shots per second: 0.5 gives a 2 second wait, and 0 makes the wait
            // infinite.
            fireCooldown = 1f / fireRate;
        }
    }

    void Fire(Vector2 direction)
    {
        if (bulletPrefab == null) return;

        GameObject bullet = Instantiate(bulletPrefab, gunTransform.position, Quaternion.identity);

        Rigidbody2D rb = bullet.GetComponent<Rigidbody2D>();
        // Only the BulletMover path passes damage; a Rigidbody2D bullet just receives its
        // velocity.
        if (rb != null)
            rb.linearVelocity = direction * bulletSpeed;
        else
        {
            var mover = bullet.GetComponent<BulletMover>();
            if (mover == null) mover = bullet.AddComponent<BulletMover>();
            mover.damage = plrInCombat.plr.GetStats()["Damage"];
            mover.speed = bulletSpeed;
            mover.direction = direction;
        }
            
    }

    void FindNearestEnemy()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        float minDist = Mathf.Infinity;
        nearestEnemy = null;

        foreach (var enemy in enemies)
        {
            if (enemy == null) continue;
            // The Vector2 conversion drops z, so distance is measured in the xy plane only.
            float dist = Vector2.Distance(transform.position, enemy.transform.position);
            if (dist < minDist)
            {
                minDist = dist;
                nearestEnemy = enemy;
            }
        }
    }

    [Header("Поправка поворота")]
    [Tooltip("Если спрайт пушки смотрит вверх — 90, если вправо — 0, вниз — -90, влево — 180")]
    public float spriteBaseAngle = 90f; // подбирается под ваш спрайт во время теста
}
