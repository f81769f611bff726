/*
 * Rewrites the label every frame with the player's current health, read through ShopInit.
 */
using TMPro;
using UnityEngine;

public class HPText : MonoBehaviour
{
    public ShopInit shop;
    public TextMeshProUGUI text;
    public void Update ()
    {
        text.text = $"У черта осталось: {shop.gameManager.plr.currentHealth} здоровья!";
    }
}
