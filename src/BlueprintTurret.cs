using UnityEngine;

/// <summary>
/// What the shop sells: a turret, its cost, and its upgrade.
/// </summary>
[System.Serializable]
public class BlueprintTurret
{
    public GameObject prefab;
    public int cost;

    public GameObject upgradedPrefab;
    public int upgradeCost;

    // A sold turret refunds half its original price.
    public int GetSellAmount ()
    {
        return cost / 2;
    }
}
