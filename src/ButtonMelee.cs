/*
 * Shop offer button that, on start, picks a random enemy prefab and shows its sprite and cost; a
 * click buys it from the shared balance once.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ButtonMelee : MonoBehaviour
{
    public ShopInit shopInit;
    public Button myButton;
    public int cost;
    public string enemyType;
    private GameObject enemy;
    public Image enemySprite;
    public TextMeshProUGUI textCost;

    void Start()
    {
        // Случайный враг
        enemy = shopInit.enemyPrefabs[Random.Range(0, shopInit.enemyPrefabs.Count)];
        // Random.Range with ints excludes the upper bound, so the pick above can be any index from
        // 0 to Count - 1.
        enemyType = enemy.GetComponent<Enemy>().enemyType;

        // Добавляем слушатель события
        myButton.onClick.AddListener(OnButtonClick);
        cost = enemy.GetComponent<Enemy>().cost;
        textCost.text = cost.ToString();

        // Устанавливаем случайный спрайт
        enemySprite.sprite = enemy.GetComponent<SpriteRenderer>().sprite;
    }

    void OnButtonClick()
    {
        // Example: a balance of 50 and a cost of 20 buys the enemy and leaves 30, while a balance
        // of 15 does nothing. The button is then hidden, so each button sells only once.
        if(shopInit.enemyManager.balance >= cost)
        {
            shopInit.enemyManager.AddNewEnemy(enemyType);
            shopInit.enemyManager.balance -= cost;
            this.gameObject.SetActive(false);
        }             
    }
}
