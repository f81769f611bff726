using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>The scenes, built in code in place of Unity's scene files.</summary>
public static partial class Host
{
    static void AddScenes()
    {
        Engine.AddScene("Shop", Shop);
        Engine.AddScene("Combat", Combat);
        Engine.AddScene("WINSCREEN", () => { });
        Engine.AddScene("LOSESCREEN", () => { });
        Engine.AddScene("DropdownSample", DropdownSampleScene);
    }

    static void Shop()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        // ShopInit first: the texts read what its Start finds.
        var shopInit = new GameObject("ShopInit").AddComponent<ShopInit>();
        shopInit.enemyPrefabs = new List<GameObject> { melee, shooter };
        var shopScript = new GameObject("ShopScript").AddComponent<ShopScript>();

        var balance = Text("Balance");
        var balanceText = balance.gameObject.AddComponent<BalaceText>();
        balanceText.shopInit = shopInit;
        balanceText.textMeshPro = balance.gameObject;
        var wave = Text("Wave");
        var waveText = wave.gameObject.AddComponent<WaveText>();
        waveText.tmp = wave;
        waveText.shop = shopInit;
        var heroHP = Text("HeroHP");
        var hpText = heroHP.gameObject.AddComponent<HPText>();
        hpText.text = heroHP;
        hpText.shop = shopInit;
        shopInit.balance = Text("Army");
        shopInit.meleeIcon = Text("Melee");
        shopInit.shooterIcon = Text("Shooter");
        shopScript.textHealth = Text("Health");
        shopScript.textCurHealth = Text("CurHealth");
        shopScript.textDamage = Text("Damage");
        Hero();

        for (int i = 1; i <= 3; i++)
        {
            var offer = new GameObject("Buy" + i);
            var buy = offer.AddComponent<ButtonMelee>();
            buy.shopInit = shopInit;
            buy.myButton = offer.AddComponent<Button>();
            buy.enemySprite = offer.AddComponent<Image>();
            buy.textCost = Text($"Buy{i}Cost", offer);
        }
        for (int i = 1; i <= 2; i++)
        {
            var card = new GameObject("Upgrade" + i) { tag = "UpgradeButton" };
            var upgrade = card.AddComponent<UpgradeButton>();
            upgrade.shop = shopInit;
            upgrade.tmp = card.AddComponent<TextMeshProUGUI>();
            upgrade.img = card.AddComponent<Image>();
            upgrade.upgrades = monsterUpgrades;
            upgrade.btn = card.AddComponent<Button>();
            var tip = Text($"Upgrade{i}Tip", card);
            tip.text = "Every monster you own gets this";
            var group = tip.gameObject.AddComponent<CanvasGroup>();
            group.alpha = 0f;
            card.AddComponent<IconHover>().tooltipGroup = group;
        }
        var goToBattle = new GameObject("GoToBattle");
        var battleButton = goToBattle.AddComponent<ButtonGoToBattle>();
        battleButton.myButton = goToBattle.AddComponent<Button>();
        battleButton.shopInit = shopInit;
        new GameObject("AddMelee").AddComponent<Button>().onClick.AddListener(shopScript.LeftOneEnemy);
        new GameObject("AddShooter").AddComponent<Button>().onClick.AddListener(shopScript.LeftTwoEnemy);
        new GameObject("Battle").AddComponent<Button>().onClick.AddListener(shopScript.GoToBattle);
    }

    static void Combat()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var fitter = camera.AddComponent<CameraFitter>();
        Set(fitter, "mapWidth", 16f);
        Set(fitter, "mapHeight", 10f);
        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("CombatInitializer").AddComponent<CombatInitializer>();
        var hero = Hero();
        hero.AddComponent<CircleCollider2D>().radius = 0f;
        hero.AddComponent<PlayerFleeController>();
        var gun = hero.AddComponent<PlayerGunController>();
        gun.gunTransform = new GameObject("Gun").transform;
        gun.gunTransform.SetParent(hero.transform);
        gun.gunTransform.gameObject.AddComponent<SpriteRenderer>();
        gun.bulletPrefab = heroBullet;
        gun.fireRate = 2f;
    }

    static void DropdownSampleScene()
    {
        var text = Text("Text");
        var without = new GameObject("DropdownWithoutPlaceholder").AddComponent<TMP_Dropdown>();
        var with = new GameObject("DropdownWithPlaceholder").AddComponent<TMP_Dropdown>();
        with.value = -1;
        var button = new GameObject("Button");
        var sample = button.AddComponent<DropdownSample>();
        Set(sample, "text", text);
        Set(sample, "dropdownWithoutPlaceholder", without);
        Set(sample, "dropdownWithPlaceholder", with);
        button.AddComponent<Button>().onClick.AddListener(sample.OnButtonClick);
    }

    /// <summary>The hero as the scenes show it, with its name under it.</summary>
    static GameObject Hero()
    {
        var hero = new GameObject("Hero") { tag = "Player" };
        var inCombat = hero.AddComponent<PlayerInCombat>();
        inCombat.animator = hero.AddComponent<Animator>();
        inCombat.nameText = Text("HeroName", hero);
        return hero;
    }

    static TextMeshProUGUI Text(string name, GameObject parent = null)
    {
        var text = new GameObject(name).AddComponent<TextMeshProUGUI>();
        text.transform.SetParent(parent?.transform);
        return text;
    }
}
