/*
 * One shop choice card: on start it draws a random monster upgrade, shows its icon and label, and
 * wires its button. Clicking applies that upgrade to every enemy prefab in the shop, then destroys
 * all objects tagged "UpgradeButton", this card included, so only one offer can be taken.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeButton : MonoBehaviour
{
    public ShopInit shop;
    public TextMeshProUGUI tmp;
    public Image img;
    public List<MonstersUpgrades> upgrades;
    public MonstersUpgrades upgradeToChoose;
    public Button btn;

    void Start()
    {
        upgradeToChoose = upgrades[Random.Range(0, upgrades.Count)];
        img.sprite = upgradeToChoose.classIcon;

        if (upgradeToChoose.statToIncrease == "MoveSpeed")
        {
            // MoveSpeed is shortened to fit; other stat names are shown as stored, e.g. "Damage +
            // 5".
            tmp.text = $"M.Speed + {upgradeToChoose.amount}";
        } else
        {
            tmp.text = $"{upgradeToChoose.statToIncrease} + {upgradeToChoose.amount}";
        }

        btn.onClick.AddListener(OnButtonClick);
    }

    void OnButtonClick()
    {
        foreach(var enemy in shop.enemyPrefabs)
        {
            upgradeToChoose.Apply(enemy.GetComponent<Enemy>(), upgradeToChoose.statToIncrease);
        }
        Debug.Log("Нажалось");

        var objectsWithTag = GameObject.FindGameObjectsWithTag("UpgradeButton").ToList();

        foreach (var obj in objectsWithTag)
        {
            Destroy(obj);
        }
    }
}
