/*
 * Holds the player's persistent stats and upgrade values. PlayerInCombat copies health, speed,
 * cooldown, bullet prefab, bullet speed and size from it at each battle start, and ShopScript
 * displays maxHealth and the damage bonuses.
 */
using TMPro;
using UnityEngine;

public partial class Player : MonoBehaviour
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
    public int baseMaxHealth;
    public int baseBulletDamage;
    public float sizeScale;
    public float baseBulletSpeed;
    public GameObject bulletPrefab;
    //апгрейд
    public Component[] components;
}
