// Stand-in for the iTween tweening asset: nothing is ever tweened here, so there is nothing to stop.
using UnityEngine;

public class iTween
{
    public static void Stop(GameObject target)
    {
    }
}
