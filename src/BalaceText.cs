using TMPro;
using UnityEngine;

public class BalaceText : MonoBehaviour
{
    // Заполняется на сцене UI
    public ShopInit shopInit;
    // Ссылка на TMP-текст (присваивается в инспекторе)
    public GameObject textMeshPro = null;

    private TextMeshProUGUI tmp;

    void Start()
    {
        tmp = textMeshPro.GetComponent<TextMeshProUGUI>();
        tmp.text = $"{shopInit.enemyManager.balance}";
    }

    void Update()
    {
        tmp.text = $"{shopInit.enemyManager.balance}";
    }
}
