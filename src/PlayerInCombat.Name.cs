/*
 * Fields linking combat behaviour to its Player and a name label.
 */
using TMPro;
using UnityEngine;

public partial class PlayerInCombat : MonoBehaviour
{
    public Player plr;
    string name;
    public TextMeshProUGUI nameText;
}
