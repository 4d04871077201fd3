/*
 * Holds only a serialized destination transform, which is set in the editor.
 */
using UnityEngine;

public class Portal : MonoBehaviour
{
    [SerializeField] private Transform destination;
}
