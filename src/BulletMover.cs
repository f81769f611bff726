/*
 * Moves a player bullet in a straight line each frame; on trigger contact it damages an Enemy or
 * the player and destroys itself.
 */
using UnityEngine;

public class BulletMover : MonoBehaviour
{
    [HideInInspector] public float speed;
    [HideInInspector] public Vector2 direction;
    public int damage;

    void Update()
    {
        // Moves speed units per second along direction in local space. PlayerInCombat sets
        // direction (normalized) and speed, while damage keeps the prefab's value.
        transform.Translate(direction * speed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            Enemy enemyScript = collision.GetComponent<Enemy>();
            // An Enemy-tagged collider without an Enemy component is ignored, and the bullet keeps
            // flying.
            if (enemyScript != null)
            {
                enemyScript.DecreaseHealth(damage);
                Destroy(gameObject);
            }
        }
        else if (collision.CompareTag("Player"))
        {
            PlayerInCombat playerScript = collision.GetComponent<PlayerInCombat>();
            playerScript.DecreaseHealth(damage);
            Destroy(gameObject);
        }
    }
}
