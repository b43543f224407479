/*
 * Builds a Canvas object with a Pooler child and a GameObjectPooler on it. It then uses reflection
 * to give the pooler one Pool per (name, amount) pair, each copying a new GameObject of that name.
 * Finally it sets the pooler's activation flag and runs its private Awake.
 */
using System.Collections;
using System.Reflection;
using Undying;
using UnityEngine;

// The engine's part, for the example and the tests: builds the scene, fills the pooler's fields as the
// Inspector would, and calls Awake.
public static class Engine
{
    private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    public static GameObjectPooler Start(bool autoActiveDeacitve, params (string Name, int Amount)[] pools)
    {
        GameObject owner = new GameObject("Pooler");
        owner.transform.SetParent(new GameObject("Canvas").transform, false);
        GameObjectPooler pooler = owner.AddComponent<GameObjectPooler>();
        Type type = typeof(GameObjectPooler), poolType = type.GetNestedType("Pool", Private);
        // Pool is private and can't be named here, so a List<Pool> is built at run time and filled
        // through IList.
        IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(poolType));
        foreach ((string name, int amount) in pools)
        {
            object pool = Activator.CreateInstance(poolType);
            poolType.GetField("PoolName").SetValue(pool, name);
            poolType.GetField("PooledObject").SetValue(pool, new GameObject(name));
            poolType.GetField("PooledAmount").SetValue(pool, amount);
            list.Add(pool);
        }
        type.GetField("pools", Private).SetValue(pooler, list);
        type.GetField("autoActiveDeacitve", Private).SetValue(pooler, autoActiveDeacitve);
        // Runs last so that Awake finds the pools and the flag already set, as it would after the
        // Inspector's values are loaded.
        type.GetMethod("Awake", Private).Invoke(pooler, null);
        return pooler;
    }
}
