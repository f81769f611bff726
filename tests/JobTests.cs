/*
 * Boots the game through Host with a fixed seed, drives it by Host.Step commands or by invoking
 * buttons and running Engine.Frame directly, then checks the result in the screen text and in
 * GameManager's state. Shown reads one labelled line of that text, Click fires a button's
 * listeners without advancing a frame, and Logged adds Console output to a step's screen. Plr and
 * Army reach the current game through GameManager.Instance, so each test calls Host.Boot before
 * using them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of the game, driven through the host's boot, scenes and commands.</summary>
public class JobTests
{
    /// <summary>
    /// Read on every access, so after a Boot these reach the new game's player and enemy manager,
    /// not one from an earlier test.
    /// </summary>
    internal static Player Plr => GameManager.Instance.plr;
    internal static EnemyManager Army => GameManager.Instance.enemyManager;

    /// <summary>The text the screen shows under a name; null where none is visible.</summary>
    internal static string Shown(string screen, string name)
    {
        // The label must start a line after the first and end in a newline; otherwise end is -1
        // and Substring throws. Only the first match counts. For "\nBalance: 50\n", at is the
        // newline, start skips 1 + 7 + 2 = 10 characters and "50" is returned.
        int at = screen.IndexOf("\n" + name + ": ");
        if (at < 0) return null;
        int start = at + name.Length + 3;
        int end = screen.IndexOf('\n', start);
        return screen.Substring(start, end - start);
    }

    /// <summary>
    /// Throws if no active object has that name or it has no Button.
    /// </summary>
    static void Click(string name) => GameObject.Find(name).GetComponent<Button>().onClick.Invoke();

    static string Logged(Func<string> act)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        // act runs before log is turned into text, so the result ends with everything written to
        // Console during act; finally restores the old writer even when act throws.
        try { return act() + log; }
        finally { Console.SetOut(old); }
    }

    [Fact]
    public void Start_DrawsClassAndName_AndOpensTheShop()
    {
        Host.Boot(seed: 1);
        string screen = Host.Screen();
        Assert.StartsWith("== Shop ==", screen);
        // The drawn name must be one of these five and must equal the player's name.
        Assert.Contains(Shown(screen, "HeroName"), new[] { "Mr. H.", "SayMyName", "pupsich123", "OUH", "Nerdosaur" });
        Assert.Equal(Plr.name, Shown(screen, "HeroName"));
        // The hero starts with one of two health values, and the stats dictionary holds the same
        // figure.
        Assert.Contains(Plr.currentHealth, new[] { 120, 90 });
        Assert.Equal(Plr.currentHealth, Plr.GetStats()["Health"]);
    }

    [Fact]
    public void ShopTexts_ShowBalanceWavesHealthArmyAndStats()
    {
        Host.Boot(seed: 1);
        string screen = Host.Screen();
        Assert.Equal("50", Shown(screen, "Balance"));
        Assert.Equal("Осталось 4 волны, чтобы убить этого черта, иначе мы проиграем!", Shown(screen, "Wave"));
        Assert.Equal($"У черта осталось: {Plr.currentHealth} здоровья!", Shown(screen, "HeroHP"));
        Assert.Equal("0 / 300", Shown(screen, "Army"));
        Assert.Equal("0", Shown(screen, "Melee"));
        Assert.Equal("0", Shown(screen, "Shooter"));
        Assert.Equal("Максимальное здоровье: 100/100", Shown(screen, "Health"));
        Assert.Equal("100 (100)/100", Shown(screen, "CurHealth"));
        Assert.Equal("Урон:   0 - (+0%)", Shown(screen, "Damage"));
    }

    [Fact]
    public void BuyOffer_PaysJoinsArmyAndHides_ButNotBeyondTheBalance()
    {
        Host.Boot(seed: 1);
        // The cost is read first because the offer is gone after the click.
        int cost = GameObject.Find("Buy1").GetComponent<ButtonMelee>().cost;
        string screen = Host.Step("click Buy1");
        Assert.Equal($"{50 - cost}", Shown(screen, "Balance"));
        Assert.Equal("1 / 300", Shown(screen, "Army"));
        Assert.Null(Shown(screen, "Buy1Cost"));
        Assert.Null(GameObject.Find("Buy1"));

        int price = GameObject.Find("Buy2").GetComponent<ButtonMelee>().cost;
        // One short of the price: the click leaves balance and army unchanged; with the exact
        // price the balance drops to 0 and a second monster joins.
        Army.balance = price - 1;
        screen = Host.Step("click Buy2");
        Assert.Equal($"{price - 1}", Shown(screen, "Balance"));
        Assert.Equal("1 / 300", Shown(screen, "Army"));
        Army.balance = price;
        Assert.Equal("0", Shown(Host.Step("click Buy2"), "Balance"));
        Assert.Equal(2, Army.enemyArray.Count);
    }

    [Fact]
    public void ShopHandlers_AddMeleeAndShooter_UpToTheMaximum()
    {
        Host.Boot(seed: 1);
        Host.Step("click AddMelee");
        string screen = Host.Step("click AddShooter");
        Assert.Equal("1", Shown(screen, "Melee"));
        Assert.Equal("1", Shown(screen, "Shooter"));
        Assert.Equal(new[] { "Melee", "Shooter" }, Army.enemyArray.Select(e => e.GetComponent<Enemy>().enemyType));
        // With two monsters already bought, a cap of 2 makes the next AddMelee refuse; the refusal
        // is written to Console, which is why the step runs inside Logged.
        Army.maxEnemies = 2;
        screen = Logged(() => Host.Step("click AddMelee"));
        Assert.Contains("Max enemies reached!", screen);
        Assert.Equal("2 / 2", Shown(screen, "Army"));
    }

    [Fact]
    public void UpgradeCard_LabelsFromData_UpgradesEveryMonsterPrefab_AndAllCardsGo()
    {
        // Seed 0 puts a Damage card first and a MoveSpeed card second.
        Host.Boot(seed: 0);
        string screen = Host.Screen();
        Assert.Equal("Damage + 2", Shown(screen, "Upgrade1"));
        Assert.Equal("M.Speed + 1", Shown(screen, "Upgrade2"));
        screen = Host.Step("click Upgrade1");
        // Both prefabs gain the 2 damage, so monsters bought later get it too; this puts their
        // bases at 5 and 4.
        Assert.Equal(7, Host.melee.GetComponent<Enemy>().damage);
        Assert.Equal(6, Host.shooter.GetComponent<Enemy>().damage);
        Assert.Null(Shown(screen, "Upgrade1"));
        Assert.Null(Shown(screen, "Upgrade2"));
        // Taking one card removes every card, the second included.
        Assert.Empty(GameObject.FindGameObjectsWithTag("UpgradeButton"));
    }

    [Fact]
    public void CardTooltip_FadesInOnHover_AndOutOnLeave()
    {
        Host.Boot(seed: 1);
        Assert.Null(Shown(Host.Screen(), "Upgrade1Tip"));
        Assert.Equal("Every monster you own gets this", Shown(Host.Step("hover Upgrade1"), "Upgrade1Tip"));
        Assert.Null(Shown(Host.Step("leave Upgrade1"), "Upgrade1Tip"));
    }

    [Fact]
    public void GoToBattle_SpendsAWave_AndOpensCombat()
    {
        Host.Boot(seed: 1);
        Host.Step("click AddMelee");
        // The click alone does not switch scenes; the switch shows after the next frame, when one
        // of the 4 waves is spent.
        Click("Battle");
        Engine.Frame();
        Assert.Equal("Combat", Host.SceneName);
        Assert.Equal(3, GameManager.Instance.waveCounter);
    }

    [Fact]
    public void CombatStart_SpawnsTheArmyOneByOne_AwayFromTheHero_AndFitsTheCamera()
    {
        Host.Boot(seed: 1);
        for (int i = 0; i < 3; i++) Host.Step("click AddMelee");
        // A small arena, where most points lie nearer the hero than the minimum distance of 3.
        Host.Set(Army, "arenaMin", new Vector2(-3f, -3f));
        Host.Set(Army, "arenaMax", new Vector2(3f, 3f));
        Click("GoToBattle");
        var seen = new List<GameObject>();
        for (int frame = 0; frame < 10; frame++)
        {
            Engine.Frame();
            var hero = GameObject.FindWithTag("Player").transform.position;
            var fresh = GameObject.FindGameObjectsWithTag("Enemy").Except(seen).ToList();
            // At most one new enemy per frame, and each stays more than 2.8 from the hero, a
            // little under 3 to allow for float error.
            Assert.True(fresh.Count <= 1);
            Assert.All(fresh, e => Assert.True(Vector2.Distance(e.transform.position, hero) > 2.8f));
            seen.AddRange(fresh);
        }
        // Ten frames are enough for all three bought monsters.
        Assert.Equal(3, seen.Count);
        Assert.Equal(5f, Camera.main.orthographicSize);
    }

    [Fact]
    public void Combat_HeroFleesInBounds_GunAimsAtNearestAndShootsTheArmyDead()
    {
        Host.Boot(seed: 1);
        Host.Step("click AddMelee");
        Host.Step("click AddShooter");
        Host.Step("input Move 5 0"); // pushes the hero at the edge
        int expected = Plr.GetStats()["Damage"], damage = -1, count = 0;
        Army.spawnRate = 3f; // the gun kills the first monster before the second comes
        var seen = new HashSet<GameObject>();
        Click("GoToBattle");
        // Frame 0 always runs, since the scene may still read Shop before the first frame; after
        // that the loop ends when combat ends or at 3000 frames.
        for (int frame = 0; frame < 3000 && (frame == 0 || Host.SceneName == "Combat"); frame++)
        {
            Engine.Frame();
            // The hero may already be gone; zero then stands in so the bounds check still runs.
            var hero = GameObject.Find("Hero")?.transform.position ?? Vector3.zero;
            // The hero must stay within 8.9 horizontally and 5 vertically of the origin.
            Assert.True(Math.Abs(hero.x) <= 8.9f && Math.Abs(hero.y) <= 5f);
            // Keeps the damage of the last bullet seen, or -1 if none ever appeared.
            damage = GameObject.Find("Bullet(Clone)")?.GetComponent<BulletMover>().damage ?? damage;
            var enemies = GameObject.FindGameObjectsWithTag("Enemy");
            seen.UnionWith(enemies);
            // The gun aimed in this frame's Update, before any spawn or death that came after it.
            if (enemies.Length != count || count == 0) { count = enemies.Length; continue; }
            var nearest = enemies.OrderBy(e => Vector2.Distance(e.transform.position, hero)).First();
            Vector2 aim = GameObject.Find("Gun").transform.position - hero;
            Vector2 toEnemy = ((Vector2)nearest.transform.position - (Vector2)hero).normalized;
            // The gun sits 1.5 from the hero, and its direction is within 0.1 of the unit vector
            // toward the nearest enemy.
            Assert.Equal(1.5f, aim.magnitude, 3);
            Assert.True((aim / 1.5f - toEnemy).magnitude < 0.1f);
        }
        Assert.Equal("Shop", Host.SceneName);
        // Both monsters appeared and the gun killed both, which returned the game to the shop.
        Assert.Equal(2, seen.Count);
        Assert.Equal(expected, damage);
    }

    [Fact]
    public void Monsters_MeleeHitsForBalance_ShootersFireBulletsThatHurt()
    {
        Host.Boot(seed: 1);
        Host.Step("click AddMelee");
        Host.Step("click AddShooter");
        // Zero hero damage keeps both monsters alive for the whole 500 frames.
        Plr.GetStats()["Damage"] = 0;
        int health = Plr.currentHealth, balance = Army.balance;
        bool shot = false;
        Click("GoToBattle");
        for (int frame = 0; frame < 500; frame++)
        {
            Engine.Frame();
            shot |= GameObject.Find("EnemyBullet(Clone)") != null;
        }
        int lost = health - Plr.currentHealth, earned = Army.balance - balance;
        Assert.True(shot);
        Assert.True(earned > 0 && earned % 5 == 0);
        // Balance must grow in steps of 5 and health fall by more than that, with the excess in
        // steps of 4: earned 10 with lost 18 passes; lost 13 fails.
        Assert.True(lost > earned && (lost - earned) % 4 == 0);
    }

    [Fact]
    public void HeroInput_MoveWalks_JumpShootsThatWay()
    {
        Host.Boot(seed: 1);
        var hero = GameObject.Find("Hero").transform;
        Host.Step("input Move 1 0");
        // One step with Move (1, 0) puts the hero at x 1.5.
        Assert.Equal(1.5f, hero.position.x, 3);
        // Moving stops first, so the hero's x stays put while the bullet is checked.
        Host.Step("input Move 0 0");
        Host.Step("input Jump 0 1");
        var bullet = GameObject.Find("Bullet(Clone)");
        Assert.Equal(new Vector2(0f, 1f), bullet.GetComponent<BulletMover>().direction);
        Assert.Equal(hero.position.x, bullet.transform.position.x, 3);
        // The bullet flies in the Jump direction (0, 1) and starts more than 1 above the hero.
        Assert.True(bullet.transform.position.y > hero.position.y + 1f);
    }

    [Fact]
    public void WaveCleared_HeroTakesTheBestCard_AndTheShopOpensAgain()
    {
        Host.Boot(seed: 0);
        Host.Step("click AddMelee");
        var before = new Dictionary<string, int>(Plr.GetStats());
        // With seed 0, one step of battle is enough to clear the wave and come back to the shop.
        string screen = Host.Step("click GoToBattle");
        Assert.StartsWith("== Shop ==", screen);
        Assert.Equal("Осталось 3 волны, чтобы убить этого черта, иначе мы проиграем!", Shown(screen, "Wave"));
        // The chosen card multiplies Damage by 1.5 and truncates: 7 becomes 10, 10 becomes 15.
        Assert.Equal((int)(before["Damage"] * 1.5f), Plr.GetStats()["Damage"]);
    }

    [Fact]
    public void HeroHealthZero_LoadsWinScreen()
    {
        Host.Boot(seed: 1);
        Host.Step("click AddMelee");
        Plr.GetStats()["Damage"] = 0;
        // The hero cannot kill the monster and has 1 health left, so the fight can end only in the
        // hero's death.
        Plr.currentHealth = 1;
        Assert.StartsWith("== WINSCREEN ==", Host.Step("click GoToBattle"));
        new GameObject("Mark"); // the screen is not loaded again
        Host.Step("");
        Assert.NotNull(GameObject.Find("Mark"));
    }

    [Fact]
    public void OutOfWaves_LoadsLoseScreen()
    {
        Host.Boot(seed: 1);
        // With no waves left the shop still opens; losing comes on the next battle click.
        GameManager.Instance.waveCounter = 0;
        Assert.StartsWith("== Shop ==", Host.Step(""));
        Assert.StartsWith("== LOSESCREEN ==", Host.Step("click GoToBattle"));
        new GameObject("Mark");
        Host.Step("");
        Assert.NotNull(GameObject.Find("Mark"));
    }

    [Fact]
    public void DropdownSample_ShowsBothValues_OrAsksForASelection()
    {
        // Boots straight into the dropdown sample scene instead of the shop.
        Host.Boot("DropdownSample", 1);
        Assert.Equal("Error: Please make a selection", Shown(Host.Step("click Button"), "Text"));
        Host.Step("pick DropdownWithPlaceholder 0");
        // After picking option 0, the text lists the selected values as 0 - 0.
        Assert.Contains("\nText: Selected values:\n0 - 0\n", Host.Step("click Button"));
    }
}
