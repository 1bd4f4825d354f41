/*
 * GrowingObject subtype that PlayerController checks for to lock jumping inside it.
 */
using UnityEngine;

class Liane : GrowingObject
{
}
