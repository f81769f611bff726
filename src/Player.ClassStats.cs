/*
 * Sets up a player: computes max health, picks a random ClassesData and copies its numbers into
 * the current stat fields, then snapshots them into a string-keyed stats dictionary. Later changes
 * from shop upgrades, damage and healing go through that dictionary, which GetStats returns as the
 * same instance; only health is also written back to currentHealth. Initialize must run before
 * InShop, IncreaseStats, GetStats callers or the health methods, because it creates the
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;

public partial class Player : MonoBehaviour
{
    [Header("Current Stats (read-only in inspector)")]
    // Временные списки, которые можно будет изменять во время игры
    [SerializeField] private List<ClassesData> classData;
    public int startHealth;
    private int startDamage;
    private int startArmor;
    private int moveSpeed;
    private int attackSpeed;
    private string attackType;
    public List<string> names;
    public string name;

    public int Damage
    {
        get { return currentDamage; }
        set { currentDamage = value; }
    }

    public int Armor
    {
        get { return currentArmor; }
        set { currentArmor = value; }
    }

    public int MoveSpeed
    {
        get { return currentMoveSpeed; }
        set { currentMoveSpeed = value; }
    }

    public int AttackSpeed
    {
        get { return currentAttackSpeed; }
        set { currentAttackSpeed = value; }
    }

    public int Health
    {
        get { return currentHealth; }
        set { currentHealth = value; }
    }

    private string className;

    // Изменяемые значения (из инспектора)
    public int currentDamage;
    public int currentArmor;
    public int currentMoveSpeed;
    public int currentAttackSpeed;
    public int currentHealth;

    private Dictionary<string, int> playerStats;

    private int balance;

    [SerializeField] private List<PlayerUpgrades> upgrades;


    public void Initialize()
    {
        // Example: baseMaxHealth 100, baseHealthPercent 20, baseHealthBonus 5,
        // baseHealthMultiplier 2 gives (5 + (100 + 20)) * 2 = 250; the percent part is truncated
        // by the int cast.
        maxHealth = (baseHealthBonus + (baseMaxHealth + (int)(baseMaxHealth * (baseHealthPercent / 100f)))) * baseHealthMultiplier;
        currentHealth = maxHealth;
        Debug.Log(currentHealth);

        DontDestroyOnLoad(this);

        // Random.Range with int arguments excludes the upper bound, so with 3 entries the index is
        // 0, 1 or 2; the list must not be empty.
        ClassesData classData = this.classData[UnityEngine.Random.Range(0, this.classData.Count)];
        
        this.Damage = classData.StartDMG;
        this.Armor = classData.StartArmor;
        this.MoveSpeed = classData.MoveSpeed;
        this.AttackSpeed = classData.AttackSpeed;
        // Writes currentHealth again, so after Initialize current health equals the chosen class's
        // StartHealth rather than maxHealth.
        this.Health = classData.StartHealth;
        this.className = classData.ClassName;

        // The ints are copied, so later dictionary changes leave currentDamage and the other
        // fields untouched; keys must match the strings used by upgrades and by
        // PlayerGunController's "Damage" lookup.
        playerStats = new Dictionary<string, int>
        {
            {"Damage", Damage },
            {"Armor", Armor},
            {"MoveSpeed", MoveSpeed},
            {"AttackSpeed", AttackSpeed},
            {"Health", Health},
        };

        Debug.Log($"Случайный класс: {classData} | HP: {currentHealth} | DMG: {startDamage} | Атака: {attackType}");
        // Appends to whatever the list already holds, so each Initialize call adds these five
        // again before ChooseName draws from the whole list.
        names.Add("Mr. H.");
        names.Add("SayMyName");
        names.Add("pupsich123");
        names.Add("OUH");
        names.Add("Nerdosaur");
        ChooseName();   
    }

    /// <summary>
    /// Hides every SpriteRenderer on this object and its children, inactive ones included, then
    /// rolls three offers and applies the one with the highest priority: 3 for the player's own
    /// class tag, 2 for "Global", 1 otherwise.
    /// </summary>
    public void InShop()
    {
        components = GetComponentsInChildren<SpriteRenderer>(includeInactive: true);

        foreach(SpriteRenderer component in components)
        {
           component.enabled = false;
        }

        List<PlayerUpgrades> CardsInShop = new List<PlayerUpgrades>();
        List<int> CardsPriority = new List<int>();
        for (int i = 0; i < 3; i++)
        {   
            // upgrades must be non-empty; the same asset can be drawn more than once.
            PlayerUpgrades upgrade = upgrades[UnityEngine.Random.Range(0, upgrades.Count)];

            if (upgrade.ClassTag == className)
            {
                CardsPriority.Add(3);
            }
            else if (upgrade.ClassTag == "Global")
            {
                CardsPriority.Add(2);
            }
            else
            {
                CardsPriority.Add(1);
            }

            CardsInShop.Add(upgrade);

        }
        // IndexOf returns the first position of the maximum, so ties go to the earliest card:
        // priorities [1, 3, 3] apply card 1.
        CardsInShop[CardsPriority.IndexOf(CardsPriority.Max())].Apply(this);

        Debug.Log("Список улучшений: " + string.Join(", ", CardsPriority.Select(c => c.ToString())));
        Debug.Log("Список улучшений: " + string.Join(", ", CardsInShop.Select(u => u.name)));
        Debug.Log($"Я выбрал {CardsPriority.IndexOf(CardsPriority.Max())}");
        Debug.Log("Словарь: " + string.Join(", ", playerStats.Select(kvp => $"{kvp.Key}: {kvp.Value}")));

    }

    /// <summary>
    /// amount is a multiplier: Damage 10 with 1.5 becomes 15, and 7 * 1.5 = 10.5 truncates to 10.
    /// An unknown key throws KeyNotFoundException on the read.
    /// </summary>
    public void IncreaseStats(string statToIncrease, float amount)
    {
        playerStats[statToIncrease] = (int)(playerStats[statToIncrease] * amount);
    }

    public Dictionary<string, int> GetStats()
    {
        return playerStats;
    }

    /// <summary>
    /// Clamps at zero and keeps the dictionary's Health in step; e.g. 5 health taking 8 gives 0,
    /// which logs the death and destroys the player's GameObject.
    /// </summary>
    public void DeacreseHealth(int amount)
    {
        currentHealth -= amount;
        if (currentHealth < 0)
        {
            currentHealth = 0;
        }
        playerStats["Health"] = currentHealth;
        Debug.Log($"Текущее здоровье: {currentHealth}");

        if (currentHealth <= 0)
        {
            Debug.Log("Игрок умер");
            Destroy(gameObject);
        }

    }

    /// <summary>
    /// Initialize does not assign startHealth, so this restores to whatever value it was given
    /// elsewhere, such as in the inspector.
    /// </summary>
    public void RestoreHealth()
    {   
        currentHealth = startHealth;
        playerStats["Health"] = currentHealth;
        Debug.Log($"Здоровье восстановлено до {currentHealth}");
    }


    /// <summary>
    /// names must hold at least one entry.
    /// </summary>
    public void ChooseName()
    {
        name = names[UnityEngine.Random.Range(0, names.Count)];
    }
}
