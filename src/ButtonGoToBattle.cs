/*
 * Hooks a UI button to start the next battle; each click enters Combat and lowers GameManager's
 * wave counter by one.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ButtonGoToBattle : MonoBehaviour
{
    public Button myButton;
    public ShopInit shopInit;

    void Start()
    {
        myButton.onClick.AddListener(OnButtonClick);
    }

    public void OnButtonClick()
    {
        shopInit.gameManager.LoadCombat();
    }
}
