using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Build tile: holds at most one turret and handles building, upgrading, selling and hover
/// feedback.
/// </summary>
public class Node : MonoBehaviour
{
    //Node Variables
    public AudioSource cantBuildSound;
    public Color hoverColor;
    public Color notEnoughMoneyColor;
    public Vector3 positionOffset;

    [HideInInspector]
    public GameObject turret;
    [HideInInspector]
    public BlueprintTurret blueprintTurret;
    [HideInInspector]
    public bool IsUpgraded = false;

    private Renderer rend;
    private Color startColor;
    BuildManager buildManager;

    void Start()
    {
        rend = GetComponent<Renderer>();
        startColor = rend.material.color;

        buildManager = BuildManager.instance;
    }//Start

    public Vector3 GetBuildPosition()
    {
        return transform.position + positionOffset;
    }//getBuild

    void OnMouseDown()
    {
        // Ignores clicks made through the UI so a menu click does not build on the tile beneath.
        if (EventSystem.current.IsPointerOverGameObject())
            return;

        // If there is  a turret, Node UI is called for selection
        if (turret != null)
        {
            // An occupied tile opens the upgrade/sell panel instead of building.
            buildManager.SelectNode(this);
            return;
        }

        // Nothing can be built until a turret is chosen in the shop
        if (!buildManager.CanBuild)
            return;

        // Builds turret.
        BuildTurret(buildManager.GetTurretToBuild());
    }//OnMouseDown

    // Builds turret.
    void BuildTurret(BlueprintTurret blueprint)
    {
        // If statements to determine if player has enough money to build
        if (PlayerStats.Money < blueprint.cost)
        {
            // Not enough money: plays a sound and leaves the tile empty and the money unchanged.
            cantBuildSound.Play();
            return;
        }

        // Counter to update display to player of amount of money
        PlayerStats.Money -= blueprint.cost;

        // Creation of turret here, stored in the Node
        turret = Instantiate(blueprint.prefab, GetBuildPosition(), Quaternion.identity);

        // Get blueprint turret
        blueprintTurret = blueprint;

        // Calls for effects when building a turret
        GameObject effect = Instantiate(buildManager.buildEffect, GetBuildPosition(), Quaternion.identity);
        // The effect removes itself after three seconds.
        Destroy(effect, 3f);
    }

    // Upgrades turret to next level
    public void UpgradeTurret()
    {
        // Checks if the player has enough money to upgrade turret
        if (PlayerStats.Money < blueprintTurret.upgradeCost)
        {
            // Failing the cost check keeps the old turret; money is checked before anything is
            // destroyed.
            cantBuildSound.Play();
            return;
        }

        // Counter to update display to player of amount of money
        PlayerStats.Money -= blueprintTurret.upgradeCost;

        // Removes existing turret
        Destroy(turret);

        // Updates existing turret in script to a new instance of the upgraded turret
        turret = Instantiate(blueprintTurret.upgradedPrefab, GetBuildPosition(), Quaternion.identity);

        // Effects
        GameObject effect = Instantiate(buildManager.buildEffect, GetBuildPosition(), Quaternion.identity);
        Destroy(effect, 3f);

        // IsUpgraded is set last and is what NodeUI uses to block a second upgrade.
        // Updates node that turret instance is an upgraded instance for later potential manipulation
        IsUpgraded = true;
    }

    // Sells turret, plays effects, and instantly refunds players half their original price of the turret
    public void SellTurret()
    {

        // An upgraded turret pays the sell amount twice, matching the doubled figure NodeUI shows.
        if (IsUpgraded)
        {
            PlayerStats.Money += blueprintTurret.GetSellAmount();
        }

        // Refunds half the original price
        PlayerStats.Money += blueprintTurret.GetSellAmount();

        // Effect for selling
        GameObject effect = Instantiate(buildManager.sellEffect, GetBuildPosition(), Quaternion.identity);
        Destroy(effect, 3f);

        // Removes turret from Scene and resets node data
        Destroy(turret);
        // Only the blueprint is cleared here; NodeUI resets IsUpgraded after the call.
        blueprintTurret = null;
    }

    // Method for interaction with the turret and range around the turret
    // This is with the focus on the range around the turret when mouse is hovering over it.
    void OnMouseEnter()
    {
        if (turret != null)
        {
            RangeIndicator tmpRange = turret.GetComponent<RangeIndicator>();
            if (tmpRange != null)
            {
                tmpRange.GotHit();
            }
        }
        // The range indicator is shown before the UI check, so it appears even when the pointer is
        // over UI.
        if (EventSystem.current.IsPointerOverGameObject())
            return;

        // Nothing can be built until a turret is chosen in the shop
        if (!buildManager.CanBuild)
            return;

        // Tints the tile to show at once whether the chosen turret can be paid for.
        if (buildManager.HasMoney)
        {
            rend.material.color = hoverColor;
        }
        else
        {
            rend.material.color = notEnoughMoneyColor;
        }
    }

    // Method for interaction with the turret and range around the turret
    // This is with the focus on the range around the turret when mouse is no longer
    // hovering over the turret.
    void OnMouseExit()
    {
        if (turret != null)
        {
            RangeIndicator tmpRange = turret.GetComponent<RangeIndicator>();
            if (tmpRange != null)
            {
                tmpRange.NotHit();
            }
        }
        rend.material.color = startColor;
    }
}
