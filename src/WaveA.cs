/*
 * Serializable per-wave data: an enemy object, its count, rate and delay.
 */
using UnityEngine;

[System.Serializable]
public class WaveA
{
    public GameObject enemyA;
    public int count;
    public float rate;
    public float spawnDelay;
}
