/*
 * Rewrites the label every frame with the game manager's remaining wave count.
 */
using UnityEngine;
using TMPro;
public class WaveText : MonoBehaviour
{
    public TextMeshProUGUI tmp;
    public ShopInit shop;

    private void Update()
    {
        tmp.text = "Осталось " + shop.gameManager.waveCounter.ToString() + " волны, чтобы убить этого черта, иначе мы проиграем!";
    }
}
