using TMPro;
using UnityEngine;

public class Player : MonoBehaviour
{
    public BigUpgradesManager upgradesManager;
    public int maxHealth;
    //для апгрейдов
    public int damageBonus;
    public int damagePercent;
    public int baseHealthBonus;
    public int baseHealthPercent;
    public int baseHealthMultiplier;
    public ShopScript shopManager;
    //статс
    public int baseMoveSpeed;
    public float baseShootCooldown;
    public float baseLastShootTime;
    public float baseSpeedBullet;
    public int currentHealth;
    public int baseMaxHealth;
    public int baseBulletDamage;
    public float sizeScale;
    public float baseBulletSpeed;
    public GameObject bulletPrefab;
    //апгрейд
    public Component[] components;
    public void Initialize()
    {
        DontDestroyOnLoad(this);
        maxHealth = (baseHealthBonus + (baseMaxHealth + (int)(baseMaxHealth * (baseHealthPercent / 100f)))) * baseHealthMultiplier;
        currentHealth = maxHealth;
        Debug.Log(currentHealth);
    }

    public void InShop()
    {
        components = GetComponentsInChildren<SpriteRenderer>(includeInactive: true);

        foreach(SpriteRenderer component in components)
        {
           component.enabled = false;
        }
    }
    
}
