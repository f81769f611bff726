/*
 * Empty component with no fields or methods; Player keeps a reference to it.
 */
using UnityEngine;

public class BigUpgradesManager : MonoBehaviour
{

}
