/*
 * Empty behaviour: Start and Update are declared but contain no code.
 */
using UnityEngine;

public class Monster : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
