using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses an inactive object spawned under the same name, else instantiates the prefab of that
/// name from Resources. Despawning deactivates the object.
/// </summary>
public class PoolMan : MonoSingleton<PoolMan>
{
    Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

    public static GameObject Spawn(string name, Vector3 position, Quaternion rotation)
    {
        List<GameObject> pool;
        if (!instance.pools.TryGetValue(name, out pool))
        {
            pool = new List<GameObject>();
            instance.pools[name] = pool;
        }
        GameObject obj = pool.Find(o => !o.activeSelf);
        if (obj == null)
        {
            obj = Instantiate(Resources.Load<GameObject>(name));
            pool.Add(obj);
        }
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.SetActive(true);
        return obj;
    }

    public static void DespawnAfterDelay(GameObject obj, float delay)
    {
        instance.StartCoroutine(Despawn(obj, delay));
    }

    static IEnumerator Despawn(GameObject obj, float delay)
    {
        yield return new WaitForSeconds(delay);
        obj.SetActive(false);
    }
}
