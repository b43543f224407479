/*
 * Runs the pooler demo. For each pool it takes one object more than the pool holds, returns the
 * first one and asks again. After each step it prints the result and the whole tree from the
 * Canvas down.
 */
using UnityEngine;

(string Name, int Amount)[] pools = args.Select(arg => arg.Split(':')).Select(pair => (pair[0], int.Parse(pair[1]))).ToArray();
pools = pools.Length > 0 ? pools : [("Bullet", 2), ("Spark", 1)];
Undying.GameObjectPooler pooler = Engine.Start(true, pools);
Step("Awake");
foreach ((string name, int amount) in pools)
{
    GameObject[] taken = new GameObject[amount + 1];
    for (int i = 0; i <= amount; i++)
    {
        Step($"GetPooledObject({name}) gave {Describe(taken[i] = pooler.GetPooledObject(name))}");
    }
    // taken[0].name is read before ReturnToPool runs, so the line shows the name the object had
    // while in use.
    Step($"ReturnToPool({taken[0].name}, {name}) gave {pooler.ReturnToPool(taken[0], name)}");
    Step($"GetPooledObject({name}) gave {Describe(pooler.GetPooledObject(name))}");
}

void Step(string line)
{
    Console.WriteLine(line);
    Print(pooler.transform.parent, "  ");
}

void Print(Transform node, string indent)
{
    Console.WriteLine(indent + Describe(node.gameObject));
    for (int i = 0; i < node.childCount; i++)
    {
        Print(node.GetChild(i), indent + "  ");
    }
}

static string Describe(GameObject go) => go == null ? "null" : $"{go.name} [{(go.activeSelf ? "active" : "inactive")}]";
