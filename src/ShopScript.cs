/*
 * Shop screen controller that shows the player's health and damage bonuses. It also offers actions
 * that add enemies and start the next battle.
 */
using TMPro;
using UnityEngine;

public class ShopScript : MonoBehaviour
{
    public GameManager gameManager;
    private ShopInit shopInit;
    private GameObject plr;
    public TextMeshProUGUI textCurrentSpeed;
    public TextMeshProUGUI textHealth;
    public TextMeshProUGUI textCurHealth;
    public TextMeshProUGUI textDamage;
    public TextMeshProUGUI textCommonStats;
    public TextMeshProUGUI textInfo;

    void Start()
    {
        gameManager = FindAnyObjectByType<GameManager>();
        shopInit = FindAnyObjectByType<ShopInit>();
        plr = GameObject.FindWithTag("Player");
    }

    void FixedUpdate()
    {
        // Refreshed on each physics step; it needs a Player-tagged object with PlayerInCombat in
        // the shop scene.
        textHealth.text = $"Максимальное здоровье: {plr.GetComponent<PlayerInCombat>().health}/{gameManager.plr.maxHealth}";
        textCurHealth.text = $"{plr.GetComponent<PlayerInCombat>().health} ({gameManager.plr.maxHealth})/{gameManager.plr.maxHealth}";
        textDamage.text = $"Урон:   {gameManager.plr.damageBonus} - (+{gameManager.plr.damagePercent}%)";

    }


    public void LeftOneEnemy()
    {
        // Adds the enemy without changing balance, unlike ButtonMelee.
        shopInit.enemyManager.AddNewEnemy("Melee");
    }

    public void LeftTwoEnemy()
    {
        shopInit.enemyManager.AddNewEnemy("Shooter");
    }

    public void GoToBattle()
    {
        // Entering combat lowers the wave counter by one.
        gameManager.LoadCombat();
    }
}
