using TMPro;
using UnityEngine;

public class PlayerInCombat : MonoBehaviour
{
    public Player plr;
    string name;
    public TextMeshProUGUI nameText;

    private void Start()
    { 
        // Needs an object tagged "GameController" with a Player. The label is set once, so later
        // ChooseName calls don't update it.
        plr = GameObject.FindGameObjectWithTag("GameController").GetComponent<Player>();
        name = plr.name;
        nameText.text = name;
    }

    public void DecreaseHealth(int amount)
    {
        plr.DeacreseHealth(amount);

        // Player.DeacreseHealth already destroys the Player at 0; this also removes the combat
        // object.
        if (plr.GetStats()["Health"] <= 0)
        {
            Debug.Log("Игрок умер");
            Destroy(gameObject);
        }

    }
}
