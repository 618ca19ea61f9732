using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel placed over a selected tile that shows the upgrade cost and sell value and forwards the
/// chosen action.
/// </summary>
public class NodeUI : MonoBehaviour
{
    public GameObject ui;

    public Text upgradeCost;
    public Button upgradeButton;
    public Text sellAmount;

    private Node target;

    public void SetTarget(Node _target)
    {
        target = _target;

        transform.position = target.GetBuildPosition();

        // An upgraded turret shows MAX and a disabled upgrade button, so it can only be upgraded
        // once.
        if (!target.IsUpgraded)
        {
            upgradeCost.text = "$" + target.blueprintTurret.upgradeCost;
            upgradeButton.interactable = true;
        }
        else
        {
            upgradeCost.text = "MAX";
            upgradeButton.interactable = false;
        }

        // sell amount changes depending on upgrade status
        if (target.IsUpgraded)
        {
            // Doubled to match SellTurret, which pays the sell amount twice for an upgraded
            // turret.
            sellAmount.text = "$" + (target.blueprintTurret.GetSellAmount() * 2);
        }
        else
        {
            sellAmount.text = "$" + target.blueprintTurret.GetSellAmount();
        }

        // Enables the UI in the GameScene
        ui.SetActive(true);
    }

    // Hides the Node UI
    public void Hide()
    {
        ui.SetActive(false);
    }

    // Calls the upgrade method
    public void Upgrade()
    {
        target.UpgradeTurret();
        // Deselecting after the upgrade hides the panel, so stale cost text is not left on screen.
        BuildManager.instance.DeSelectNode();
    }

    // Calls the sell method, resets boolean
    public void Sell()
    {
        target.SellTurret();
        BuildManager.instance.DeSelectNode();
        // Reset after selling, since SellTurret reads IsUpgraded to work out the refund.
        target.IsUpgraded = false;
    }
}
