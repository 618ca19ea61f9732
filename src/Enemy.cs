using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A flying enemy: follows its path, costs the player one health at the end of it and pays its
/// worth when killed. A speedy one gets faster when it is shot at; a jammer stops turrets near it.
/// </summary>
public class Enemy : MonoBehaviour
{
    public float startSpeed = 10f;
    [HideInInspector]
    public float speed;

    public float startHealth = 100f;
    private float health;

    public int worth = 50;

    public Image healthBar;

    [HideInInspector]
    public bool spawnA = false;

    [Header("Speedy")]
    public bool isSpeedy = false;
    public float speedUpAmount = 2f;

    [Header("Jammer")]
    public bool isJammer = false;
    public float jamRange = 10f;

    private Transform[] path;
    private int wavepointIndex = 0;
    private bool isDead = false;

    void Start ()
    {
        speed = startSpeed;
        health = startHealth;

        // Enemies from the second spawn point follow the second path.
        path = spawnA ? Waypoints1.points : Waypoints.points;
    }

    void Update ()
    {
        Transform target = path[wavepointIndex];
        transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);

        if (Vector3.Distance(transform.position, target.position) <= 0.2f)
        {
            GetNextWaypoint();
        }

        // Turrets clear isJammed every frame, so the jam is set again every frame.
        if (isJammer)
        {
            foreach (Turret turret in FindObjectsOfType<Turret>())
            {
                if (Vector3.Distance(transform.position, turret.transform.position) <= jamRange)
                {
                    turret.isJammed = true;
                }
            }
        }

        // A slow lasts one frame: the laser slows the enemy again on every frame it holds it.
        speed = startSpeed;
    }

    void GetNextWaypoint ()
    {
        if (wavepointIndex >= path.Length - 1)
        {
            EndPath();
            return;
        }

        wavepointIndex++;
    }

    void EndPath ()
    {
        if (isDead)
            return;

        isDead = true;
        PlayerStats.PlayerHealth--;
        WaveSpawner.EnemiesAlive--;
        Destroy(gameObject);
    }

    public void TakeDamage (float amount)
    {
        health -= amount;
        healthBar.fillAmount = health / startHealth;

        if (health <= 0 && !isDead)
        {
            Die();
        }
    }

    void Die ()
    {
        isDead = true;
        PlayerStats.Money += worth;
        WaveSpawner.EnemiesAlive--;
        Destroy(gameObject);
    }

    public void Slow (float pct)
    {
        speed = startSpeed * (1f - pct);
    }

    // Shot at: it keeps the extra speed.
    public void SpeedUp ()
    {
        startSpeed += speedUpAmount;
    }

    // Under the laser: faster for this frame instead of slowed.
    public void LaserSpeedUp ()
    {
        speed = startSpeed + speedUpAmount;
    }
}
