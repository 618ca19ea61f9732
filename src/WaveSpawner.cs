/*
 * Runs a level's enemy waves. While no enemies are counted alive, Update ticks a countdown to zero
 * and then starts a spawn coroutine for the main lane, plus one for the second lane when
 * isTwoSpawns is set. Rush starts the next wave early for money once the cooldown overlay has
 * emptied. Finishing either wave array with health left wins the level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class Wave
{
	public GameObject enemy;

	public int count;

	public float rate;

	public float spawnDelay;
}
public class WaveSpawner : MonoBehaviour
{
    public Image blackSquareImage;
    public Slider timerSlider;

    public float cooldown2 = 20f;
    /// <summary>
    /// Cleared only when the overlay fill reaches zero in Update; Rush sets it again.
    /// </summary>
    bool isOnCoolDown = true;

    public static int EnemiesAlive = 0;
	public Wave[] waves;
	public WaveA[] waveAs;
	public Transform spawnPoint;
	public Transform spawnPointA;
	public bool isTwoSpawns = false;
	public float timeBetweenWaves = 5f;
	public float countdown = 1f;
	public GameManager gameManager;
	public Text waveNumberText;
	public int waveNumber = 0;
	public int waveNumberA = 0;

    private int tutorialInt;

    private void Start()
	{
		// When the stored value is 1, the first wave waits 7 seconds instead of the inspector
		// countdown.
		tutorialInt = PlayerPrefs.GetInt("togglestates");
        if (tutorialInt == 1)
        {
            countdown = 7f;
        }
        // Static fields outlive scene loads, so the count is reset for each new level.
        EnemiesAlive = 0;
        timerSlider.maxValue =  timeBetweenWaves;
        timerSlider.value = timeBetweenWaves;

        blackSquareImage.fillAmount = 1f;
    }

	private void Update()
	{
        // Drains at 1/cooldown2 per second, so with cooldown2 = 20 the overlay empties in 20
        // seconds.
        blackSquareImage.fillAmount -= (1 / cooldown2) * Time.deltaTime;

        if (blackSquareImage.fillAmount <= 0)
        {
            blackSquareImage.fillAmount = 0;
            isOnCoolDown = false;
        }

        if (EnemiesAlive <= 0)
		{
			if (waveNumber == waves.Length && PlayerStats.PlayerHealth > 0)
			{
				gameManager.WinLevel();
				enabled = false;
			}
			if (isTwoSpawns && waveNumberA == waveAs.Length && PlayerStats.PlayerHealth > 0)
			{
				gameManager.WinLevel();
				enabled = false;
			}
			// The countdown only runs while no enemies are counted, so the gap between waves
			// starts after the previous wave is cleared.
			if (countdown <= 0f && EnemiesAlive <= 0)
			{
				StartCoroutine(SpawnWave());
				if (isTwoSpawns)
				{
					StartCoroutine(SpawnWaveA());
				}
				countdown = timeBetweenWaves;
			}
			else
			{
				countdown -= Time.deltaTime;
				countdown = Mathf.Clamp(countdown, 0f, float.PositiveInfinity);
                timerSlider.value = countdown;
			}
		}
	}

    IEnumerator SpawnWave()
	{
		PlayerStats.Rounds++;
		waveNumberText.text = PlayerStats.Rounds.ToString();
		Wave wave = waves[waveNumber];
		waveNumber++;
		// Added before the spawn delay so Update holds off the next wave while these enemies are
		// still unspawned.
		EnemiesAlive = wave.count + EnemiesAlive;
		yield return new WaitForSeconds(wave.spawnDelay);
		for (int i = 0; i < wave.count; i++)
		{
			SpawnEnemy(wave.enemy);
			// Rate is enemies per second: a rate of 2 leaves 0.5 seconds between spawns.
			yield return new WaitForSeconds(1f / wave.rate);
		}
	}
	IEnumerator SpawnWaveA()
	{
		WaveA waveA = waveAs[waveNumberA];
		waveNumberA++;
		EnemiesAlive = waveA.count + EnemiesAlive;
		yield return new WaitForSeconds(waveA.spawnDelay);
		for (int x = 0; x < waveA.count; x++)
		{
			SpawnEnemyA(waveA.enemyA);
			yield return new WaitForSeconds(1f / waveA.rate);
		}
	}
	public void Rush()
	{
        // Returns once every main wave has started, or while the countdown sits at zero.
        if (waveNumber >= waves.Length || countdown == 0) return;

        if (!isOnCoolDown && waveNumber != waves.Length )
        {
            // Pays 10 when the countdown still holds its full reset value, otherwise 5.
            if (countdown >= timeBetweenWaves)
            {
                PlayerStats.Money += 10;
            }
            else if (countdown < timeBetweenWaves)
            {
                PlayerStats.Money += 5;
            }

            StartCoroutine(SpawnWave());
            if (isTwoSpawns == true)
            {
                StartCoroutine(SpawnWaveA());
            }
            countdown = timeBetweenWaves;
            isOnCoolDown = true;
            blackSquareImage.fillAmount = 1f;
        }
    }
	private void SpawnEnemy(GameObject enemy)
	{
		Instantiate(enemy, spawnPoint.position, spawnPoint.rotation);
	}

	private void SpawnEnemyA(GameObject enemyA)
	{
		Enemy enemy = Instantiate(enemyA, spawnPointA.position, spawnPointA.rotation).GetComponent<Enemy>();
		enemy.spawnA = true;
	}
}
