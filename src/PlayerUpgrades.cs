using UnityEngine;

[CreateAssetMenuAttribute(fileName = "PlayerUpgrades", menuName = "Scriptable Objects/PlayerUpgrades")]
public class PlayerUpgrades : ScriptableObject
{
    [Header("Общие данные")]

    // Класс, для которого предусмотрено улучшение (Global - для всех)
    [SerializeField] private string classTag;

    // Улучшаемый параметр
    [SerializeField] private string statToIncrease;

    // На сколько увеличивается значение параметра
    [SerializeField] private float amount;

    public string ClassTag => classTag;

    /// <summary>
    /// amount is passed as a multiplier, so 1.2 adds 20% and values below 1 lower the stat.
    /// statToIncrease must match a playerStats key.
    /// </summary>
    public void Apply(Player plr)
    {
        plr.IncreaseStats(statToIncrease, amount);
    }

}
