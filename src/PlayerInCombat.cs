/*
 * Runs the player in battle. It copies stats from the persistent Player at start, moves by the
 * Move action, fires along the Jump action's 2D value on a cooldown, and forwards damage to
 * Player. GameManager.Instance must already exist when Start runs.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public partial class PlayerInCombat : MonoBehaviour
{

    public int moveSpeed;
    public float shootCooldown;
    public float lastShootTime;
    public float jumpHeight = 1f;       // максимальная высота прыжка (в юнитах)
    public float jumpDuration = 0.5f;   // время подъёма на верхнюю точку
    public float fallDuration = 1f;     // время спуска от верхней точки
    public bool isJumping = false;
    [SerializeField] public int health;
    public GameObject bulletPrefab;
    public Animator animator;
    public float bulletSpeed;
    public Vector3 previousPosition;

    void Start()
    {
        // Stats are copied only once, so upgrades bought later take effect at the next battle.
        this.health = GameManager.Instance.plr.maxHealth;
        moveSpeed = GameManager.Instance.plr.baseMoveSpeed;
        bulletPrefab = GameManager.Instance.plr.bulletPrefab;
        shootCooldown = GameManager.Instance.plr.baseShootCooldown;
        bulletSpeed = GameManager.Instance.plr.baseBulletSpeed;
        var scale = GameManager.Instance.plr.sizeScale;
        transform.localScale = new UnityEngine.Vector3(scale, scale, 1f);

        // Needs an object tagged "GameController" with a Player. The label is set once, so later
        // ChooseName calls don't update it.
        plr = GameObject.FindGameObjectWithTag("GameController").GetComponent<Player>();
        name = plr.name;
        nameText.text = name;
    }
    void Update()
    {
        // Speed is the distance moved since the last frame, not per second. previousPosition
        // starts at zero, so the first frame reports the distance from the origin.
        Vector3 delta = transform.position - previousPosition;
        animator.SetFloat("Speed", delta.magnitude);
        previousPosition = transform.position;

        Move();
        // The timer resets whenever the cooldown passes, even if Shoot fires nothing for lack of
        // aim input, so a fresh aim can wait up to one cooldown. No shots are taken while a UI
        // element is selected.
        if (Time.time >= lastShootTime + shootCooldown && EventSystem.current.currentSelectedGameObject == null)
        {
            Shoot();
            lastShootTime = Time.time;
        }
    }




    void Move()
    {
        Vector2 movement = GameManager.Instance.Move.ReadValue<Vector2>();
        // Example: input (1, 0) with moveSpeed 5 over a 0.02 s frame moves 0.1 units right.
        transform.Translate(new Vector3(movement.x, movement.y, 0) * moveSpeed * Time.deltaTime);
        animator.SetFloat("InputX", movement.x);
        animator.SetFloat("InputY", movement.y);
    }
    void Shoot()
    {
        Vector2 shootingDirection = GameManager.Instance.Jump.ReadValue<Vector2>();
        if (shootingDirection == Vector2.zero) return;
        GameObject bullet = Instantiate(bulletPrefab, transform.position, UnityEngine.Quaternion.identity);

        BulletMover mover = bullet.GetComponent<BulletMover>();
        if (mover == null)
        {
            mover = bullet.AddComponent<BulletMover>();
        }

        mover.direction = shootingDirection.normalized;
        // Damage is not set here, so the bullet keeps the damage on the prefab's BulletMover, or 0
        // when the component was just added.
        mover.speed = bulletSpeed;
    }

    public void DecreaseHealth(int amount)
    {
        // ShopScript displays this local health, while the death check below reads the Player's
        // own Health stat.
        this.health -= amount;
        plr.DeacreseHealth(amount);

        // Player.DeacreseHealth already destroys the Player at 0; this also removes the combat
        // object.
        if (plr.GetStats()["Health"] <= 0)
        {
            Debug.Log("Игрок умер");
            Destroy(gameObject);
        }

    }
}
