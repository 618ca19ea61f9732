using UnityEngine;

/// <summary>
/// Holds the turret chosen in the shop and the tile chosen for the upgrade/sell panel; the level
/// has one, reached through instance.
/// </summary>
public class BuildManager : MonoBehaviour
{
    public static BuildManager instance;

    public GameObject buildEffect;
    public GameObject sellEffect;

    public NodeUI nodeUI;

    private BlueprintTurret turretToBuild;
    private Node selectedNode;

    void Awake ()
    {
        instance = this;
    }

    public bool CanBuild { get { return turretToBuild != null; } }
    public bool HasMoney { get { return PlayerStats.Money >= turretToBuild.cost; } }

    // Choosing the selected tile again closes its panel.
    public void SelectNode (Node node)
    {
        if (selectedNode == node)
        {
            DeSelectNode();
            return;
        }

        selectedNode = node;
        turretToBuild = null;

        nodeUI.SetTarget(node);
    }

    public void DeSelectNode ()
    {
        selectedNode = null;
        nodeUI.Hide();
    }

    public void SelectTurretToBuild (BlueprintTurret turret)
    {
        turretToBuild = turret;
        DeSelectNode();
    }

    public BlueprintTurret GetTurretToBuild ()
    {
        return turretToBuild;
    }
}
