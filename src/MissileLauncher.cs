/*
 * Turns a launcher body toward the nearest tagged enemy within range and fires homing bullets at a
 * set rate. UpdateTarget refreshes the target twice a second, Update rotates and counts down to
 * each shot, and Shoot spawns a bullet and hands it the target through Seek.
 */
using UnityEngine;

public class MissileLauncher : MonoBehaviour
{
    /// <summary>
    /// Target to aim at.
    /// </summary>
    Transform target;

    /// <summary>
    /// How far can this reach?
    /// </summary>
    public float range = 20.0f;

    [Header("Setup")]
    public string enemyTag = "Enemy";
    public float turnSpeed = 8f;
    public Transform missileLauncherBody;
    public GameObject bulletPrefab;
    [Header("Attibutes")]
    public float fireRate = 2f;
    float fireCountdown = 0.3f;
    public Transform firePoint1;

    void Start()
    {
        // Searching all tagged objects is repeated every half second, not every frame, starting at
        // once.
        InvokeRepeating("UpdateTarget", 0f, 0.5f);
    }

    //updates the turret's aim to select an enemy
    void UpdateTarget()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag(enemyTag);
        float shortestDistance = Mathf.Infinity;
        GameObject nearestEnemy = null;

        foreach (GameObject enemy in enemies)
        {
            float distanceToEnemy = Vector3.Distance(transform.position, enemy.transform.position);
            if (distanceToEnemy < shortestDistance)
            {
                shortestDistance = distanceToEnemy;
                nearestEnemy = enemy;
            }
        }

        // A target is kept only while the nearest enemy is within range; otherwise it is cleared,
        // and Update stops rotating and firing.
        if (nearestEnemy != null && shortestDistance <= range)
        {
            target = nearestEnemy.transform;
        }
        else
        {
            target = null;
        }
    }//updateTarget

    void Update()
    {
        if (target == null)
            return;

        //turret head aiming rotation
        Quaternion lookRotation = Quaternion.LookRotation(target.position - transform.position);
        // Lerp moves only part of the way each frame: with turnSpeed 8 at 60 frames per second,
        // about 13 percent of the remaining turn.
        Vector3 rotation = Quaternion.Lerp(missileLauncherBody.rotation, lookRotation, Time.deltaTime * turnSpeed).eulerAngles;
        // Only the yaw is applied, so the body turns horizontally and never tilts.
        missileLauncherBody.rotation = Quaternion.Euler(0f, rotation.y, 0f);

        if(fireCountdown <= 0f)
        {
            Shoot();
            // The countdown resets to the firing interval: fireRate 2 gives one shot every 0.5
            // seconds.
            fireCountdown = 1f / fireRate;
        }
        // The countdown only runs while a target exists, because Update returns early without one.
        fireCountdown -= Time.deltaTime;
    }//update

    void Shoot()
    {
        GameObject bulletObject = Instantiate(bulletPrefab, firePoint1.position, firePoint1.rotation);
        Bullet bullet = bulletObject.GetComponent<Bullet>();

        // The bullet prefab may lack a Bullet component; then the bullet is spawned but given no
        // target.
        if(bullet != null)
        {
            bullet.Seek(target);
        }
    }

    //Radius displayer for debugging
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, range);
    }
}//missilelauncher
