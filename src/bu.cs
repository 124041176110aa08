/*
 * Declares an internal class that has no fields, methods or constructors.
 */
using UnityEngine;

internal class bu
{
}
