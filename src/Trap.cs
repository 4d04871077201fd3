/*
 * A trap carrying a damage amount, read through Damage. It is 5 unless set in the editor.
 */
using UnityEngine;

public class Trap : MonoBehaviour
{
    public int Damage { get { return damage; } }
    [SerializeField] protected int damage = 5;
}
