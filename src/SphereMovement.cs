using UnityEngine;

/// <summary>
/// Moves an object over the planet's surface; the missile only switches it on.
/// </summary>
public class SphereMovement : MonoBehaviour
{
}
