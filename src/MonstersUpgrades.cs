/*
 * Asset describing one enemy upgrade: an icon, a stat name and an amount. Apply adds the amount
 * through the matching Enemy method, choosing the stat by its string argument rather than the
 * stored field.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "MonstersUpgrades", menuName = "Scriptable Objects/MonstersUpgrades")]
public class MonstersUpgrades : ScriptableObject
{
    [Header("Общие данные")]

    [SerializeField] private GameObject prefabToUpdate;
    
    public Sprite classIcon;
    [SerializeField] public string statToIncrease;
    [SerializeField] public int amount;

    public void Apply(Enemy enemy, string statToIncrease)
    {
        if (statToIncrease == "Health")
        {
            enemy.IncreaseHealth(amount);
            return;
        }

        if (statToIncrease == "Damage")
        {
            enemy.IncreaseDamage(amount);
            return;
        }

        // Names must match exactly; any other string changes nothing.
        if (statToIncrease == "MoveSpeed")
        {
            enemy.IncreaseMoveSpeed(amount);
        }
    }
}
