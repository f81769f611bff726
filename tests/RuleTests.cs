/*
 * Checks the rules beneath the jobs: how InShop ranks upgrade cards, how player and monster stats
 * change, and when a monster dies. Seed searches for a seed whose first three Range(0, n) draws
 * fit a predicate. Applied installs the given cards, reseeds with that seed and calls InShop. So
 * each ranking check holds only if InShop draws its cards this same way, right after the reseed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static JobTests;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>A seed with which three draws from n cards satisfy want.</summary>
    static int Seed(int n, Func<int[], bool> want)
    {
        // No upper bound: a predicate that no seed meets never returns.
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.InitState(seed);
            var draws = new[] { UnityEngine.Random.Range(0, n), UnityEngine.Random.Range(0, n), UnityEngine.Random.Range(0, n) };
            if (want(draws)) return seed;
        }
    }

    /// <summary>Which stats InShop changed when drawing from these cards, each doubling its stat.</summary>
    static string[] Applied(int seed, params (string classTag, string stat)[] cards)
    {
        // Each card is named after its stat and multiplies it by 2.
        Host.Set(Plr, "upgrades", cards.Select(c => Host.Card(c.stat, c.classTag, c.stat, 2f)).ToList());
        var before = new Dictionary<string, int>(Plr.GetStats());
        UnityEngine.Random.InitState(seed);
        Plr.InShop();
        // A stat counts as applied only if its value changed; with one card applied, one key comes
        // back.
        return before.Keys.Where(k => Plr.GetStats()[k] != before[k]).ToArray();
    }

    [Fact]
    public void InShop_OwnClassBeatsGlobalBeatsOther_FirstOfEqualBestApplies_AndSpritesHide()
    {
        Host.Boot(seed: 1);
        string own = (string)typeof(Player).GetField("className", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Plr);
        string other = own == "Warrior" ? "Archer" : "Warrior";

        // Other-class Armor and Global MoveSpeed both drawn: the global card wins.
        Assert.Equal(new[] { "MoveSpeed" }, Applied(Seed(2, d => d.Contains(0) && d.Contains(1)), (other, "Armor"), ("Global", "MoveSpeed")));
        // All three drawn: the hero's own class beats global and other.
        Assert.Equal(new[] { "Damage" }, Applied(Seed(3, d => d.Distinct().Count() == 3), (other, "Armor"), ("Global", "MoveSpeed"), (own, "Damage")));
        // Two own-class cards with AttackSpeed drawn first: the first of equal best applies.
        Assert.Equal(new[] { "AttackSpeed" }, Applied(Seed(2, d => d[0] == 1 && d.Contains(0)), (own, "Damage"), (own, "AttackSpeed")));
        Assert.All(Plr.GetComponentsInChildren<SpriteRenderer>(true), r => Assert.False(r.enabled));
    }

    [Fact]
    public void PlayerStats_IncreaseMultipliesAndTruncates_HealthFloorsAtZeroIntoStats()
    {
        Host.Boot(seed: 1);
        Plr.GetStats()["Damage"] = 10;
        // 10 × 1.27 = 12.7, truncated to 12.
        Plr.IncreaseStats("Damage", 1.27f);
        Assert.Equal(12, Plr.GetStats()["Damage"]);

        int health = Plr.currentHealth;
        Plr.DeacreseHealth(5);
        Assert.Equal(health - 5, Plr.GetStats()["Health"]);
        // After losing 5, losing the full starting health would go to -5; both current health and
        // the Health stat stop at 0.
        Plr.DeacreseHealth(health);
        Assert.Equal(0, Plr.currentHealth);
        Assert.Equal(0, Plr.GetStats()["Health"]);
    }

    [Fact]
    public void MonstersUpgrade_AppliesTheNamedStat_AndAnUnknownOneChangesNothing()
    {
        Host.Boot(seed: 1);
        var enemy = Host.melee.GetComponent<Enemy>();
        var speed = typeof(Enemy).GetField("moveSpeed", BindingFlags.Instance | BindingFlags.NonPublic);
        var boost = Host.monsterUpgrades[0]; // "Health", +10: the stat comes from the argument
        boost.Apply(enemy, "Health");
        boost.Apply(enemy, "Damage");
        boost.Apply(enemy, "MoveSpeed");
        boost.Apply(enemy, "Armor");
        // Each of the first three stats gains 10 from a base of 20, 5 and 3, while Armor changes
        // nothing.
        Assert.Equal((30, 15, 13), (enemy.maxHealth, enemy.damage, (int)speed.GetValue(enemy)));
    }

    [Fact]
    public void EnemyDecreaseHealth_AliveAboveZero_GoneAtZero()
    {
        Host.Boot(seed: 1);
        // Placed at x 6, and a frame runs so the monster starts before it is hit.
        var enemy = UnityEngine.Object.Instantiate(Host.melee, new Vector3(6f, 0f, 0f), Quaternion.identity).GetComponent<Enemy>();
        Engine.Frame();
        enemy.DecreaseHealth(enemy.maxHealth - 1);
        Engine.Frame();
        Assert.False(enemy == null);
        enemy.DecreaseHealth(1);
        Engine.Frame();
        // At one health left it survives the frame; the last point marks it destroyed at the end
        // of the frame, so == null holds.
        Assert.True(enemy == null);
    }
}
