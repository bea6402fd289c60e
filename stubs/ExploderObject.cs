// Stand-in for the Exploder asset's component: the modes only look it up.
using UnityEngine;

public class ExploderObject : MonoBehaviour
{
}
