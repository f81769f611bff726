/*
 * Base enemy that holds health, damage, speed, type and shop cost. At start it finds the player
 * and EnemyManager by tag, and it destroys itself when its health runs out.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    
    [SerializeField] protected GameObject plr;
    [SerializeField] public EnemyManager manager;
    [SerializeField] public int maxHealth;
    [SerializeField] int health;
    [SerializeField] public int damage;
    [SerializeField] public string enemyType;
    [SerializeField] protected int moveSpeed;
    [SerializeField] public int cost;


    // Start is called before the first frame update
    void Start()
    {
        // Current health is copied once here, so IncreaseHealth changes the starting health only
        // if it runs before Start.
        health = this.maxHealth;
        plr = GameObject.FindGameObjectWithTag("Player");
        manager = GameObject.FindGameObjectWithTag("EnemyManager").GetComponent<EnemyManager>();
    }

    public void IncreaseHealth(int amount)
    {
        this.maxHealth += amount;
    }
    public void IncreaseDamage(int amount)
    {
        this.damage += amount;
    }
    public void IncreaseMoveSpeed(int amount)
    {
        this.moveSpeed += amount;
    }
    public void DecreaseHealth(int amount)
    {
        this.health -= amount;
        // At zero or below the enemy is removed; EnemyManager ends the battle once no Enemy-tagged
        // objects remain.
        if (health <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
