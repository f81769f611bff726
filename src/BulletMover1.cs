/*
 * Enemy bullet that flies straight like BulletMover but reacts only to Player-tagged colliders,
 * which it damages before destroying itself.
 */
using UnityEngine;

public class BulletMover1 : MonoBehaviour
{
    [HideInInspector] public float speed;
    [HideInInspector] public Vector2 direction;
    public int damage;

    void Update()
    {
        transform.Translate(direction * speed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            PlayerInCombat playerScript = collision.GetComponent<PlayerInCombat>();
            if (playerScript == null)
            {
                Debug.Log("Я пидорас");
            }
            else
            {
                playerScript.DecreaseHealth(damage);
            }
            // The bullet is destroyed on any Player-tagged contact, even when no PlayerInCombat
            // was found and no damage was dealt.
            Destroy(gameObject);
        }
    }
}
