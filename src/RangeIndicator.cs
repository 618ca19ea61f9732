using UnityEngine;

/// <summary>
/// Shows a turret's range while the pointer is over its tile.
/// </summary>
public class RangeIndicator : MonoBehaviour
{
    public GameObject rangeDisplay;

    public void GotHit ()
    {
        rangeDisplay.SetActive(true);
    }

    public void NotHit ()
    {
        rangeDisplay.SetActive(false);
    }
}
