/*
 * A marker whose position units walk toward; it holds a reference to a Unit.
 */
using UnityEngine;

public class StopPoint : MonoBehaviour
{
    public Unit Unit;
}
