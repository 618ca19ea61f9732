/*
 * Turns shop button presses into a build choice: each handler hands one serialized blueprint to
 * the level's BuildManager, which keeps it and closes any open tile panel.
 */
using UnityEngine;

/// <summary>
/// The shop's turret buttons: each hands its blueprint to the BuildManager.
/// </summary>
public class Shop : MonoBehaviour
{
    public BlueprintTurret standardTurret;
    public BlueprintTurret missileLauncher;
    public BlueprintTurret laserBeamer;

    BuildManager buildManager;

    /// <summary>
    /// Read in Start because BuildManager sets instance in its Awake.
    /// </summary>
    void Start ()
    {
        buildManager = BuildManager.instance;
    }

    public void SelectStandardTurret ()
    {
        buildManager.SelectTurretToBuild(standardTurret);
    }

    public void SelectMissileLauncher ()
    {
        buildManager.SelectTurretToBuild(missileLauncher);
    }

    public void SelectLaserBeamer ()
    {
        buildManager.SelectTurretToBuild(laserBeamer);
    }
}
