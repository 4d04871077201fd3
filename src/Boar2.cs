/*
 * Boar2 adds nothing and behaves exactly as Boar.
 */
using UnityEngine;

public class Boar2 : Boar
{
}
