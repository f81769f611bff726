/*
 * Read-only asset holding one character class's starting values (name, health, damage, armor, move
 * and attack speed, attack type), created from the asset menu and filled in the inspector;
 * Player.Initialize draws one at random and copies its numbers.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ClassesData", menuName = "Scriptable Objects/ClassesData")]
public class ClassesData : ScriptableObject
{
    [SerializeField] private string className;
    [SerializeField] private int startHealth;
    [SerializeField] private int startDMG;
    [SerializeField] private int startArmor;
    [SerializeField] private int moveSpeed;
    [SerializeField] private int attackSpeed;
    [SerializeField] private string attackType;


    public string ClassName => className;
    public int StartHealth => startHealth;
    public int StartDMG => startDMG;
    public int StartArmor => startArmor;
    public int MoveSpeed => moveSpeed;
    public int AttackSpeed => attackSpeed;
    public string AttackType => attackType;
}
