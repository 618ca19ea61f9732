/*
 * Aims at the nearest tagged enemy within range and either fires bullet prefabs at a fixed rate or
 * holds a continuous laser that damages and slows its target. UpdateTarget runs every half second
 * and sets target and targetEnemy. Update reads them each frame, turns the body with LockOnTarget,
 * then calls Laser or Shoot. The public isJammed flag suspends targeting and firing, and Update
 * clears it at the end of every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class Turret : MonoBehaviour
{
    public AudioSource gunshot;
    public AudioSource laser4;

    private Transform target;
    /// <summary>
    /// When a search finds nothing, only target is cleared, so this can still hold the previously
    /// found enemy.
    /// </summary>
    private Enemy targetEnemy;

    [Header("General")]
    public float fireRate = 1f;

    public GameObject bulletPrefab;
    [Header("Ammo")]
    private float fireCountdown = .3f;
    [Header("Usel Laser")]
    public bool useLaser = false;

    public LineRenderer lineRenderer;
    public ParticleSystem laserEffect;

    public float range = 12f;

    public int damageOverTime = 30;
    public float slowAmount = .3f;

    [Header("Setup")]
    public string enemyTag = "Enemy";
    public string enemyXTag = "EnemyX";

    public Transform turretBody;

    public float turnSpeed = 8f;
    public Transform firePoint;

    [HideInInspector]
    public bool isJammed = false;





    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("UpdateTarget", 0f, 0.5f);
    }

    void UpdateTarget ()
    {

        if (isJammed == false)
        {

        
        if(useLaser)
        {

       GameObject[] enemiesX = GameObject.FindGameObjectsWithTag(enemyXTag);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag(enemyTag);

        // Laser turrets also consider objects tagged enemyXTag. The two arrays are copied into
        // one, with EnemyX objects first, so a single nearest-distance pass covers both.
        GameObject[] combinedArray = new GameObject[enemiesX.Length + enemies.Length];
        enemiesX.CopyTo(combinedArray, 0);
        enemies.CopyTo(combinedArray, enemiesX.Length);

       float shortestDistance = Mathf.Infinity;
        GameObject nearestEnemy = null;

        foreach ( GameObject enemy in combinedArray)
        {
            float distanceToEnemy= Vector3.Distance(transform.position, enemy.transform.position);

            if (distanceToEnemy < shortestDistance)
            {
                shortestDistance = distanceToEnemy;
                nearestEnemy = enemy;
            }
        }
        // The nearest object is found first and only then tested against range. With enemies at 10
        // and 15 and range 12, the one at 10 is taken; if the nearest is at 13, none is.
        if(nearestEnemy != null && shortestDistance <= range)
        {
            target = nearestEnemy.transform;
            targetEnemy = nearestEnemy.GetComponent<Enemy>();
        }
        else
        {
            target = null;
        }
        }

        else

        {


         GameObject[] enemies = GameObject.FindGameObjectsWithTag(enemyTag);

        float shortestDistance = Mathf.Infinity;
        GameObject nearestEnemy = null;

        foreach ( GameObject enemy in enemies)
        {
            float distanceToEnemy= Vector3.Distance(transform.position, enemy.transform.position);

            if (distanceToEnemy < shortestDistance)
            {
                shortestDistance = distanceToEnemy;
                nearestEnemy = enemy;
            }
        }
        if(nearestEnemy != null && shortestDistance <= range)
        {
            target = nearestEnemy.transform;
            targetEnemy = nearestEnemy.GetComponent<Enemy>();
        }
        else
        {
            target = null;
        }

        }

        }

    }

    // Update is called once per frame
    void Update()
    {

        if (isJammed && useLaser)
        {
            lineRenderer.enabled = false;
            laserEffect.Stop();
            laser4.Stop();

        }

        if (isJammed == false)
        {


        if(target == null)
        {
            if (useLaser)
            {
                if(lineRenderer.enabled)
                {
                    lineRenderer.enabled = false;
                    laserEffect.Stop();
                    laser4.Stop();
                }
            }
            // With no target, the laser is switched off only if it was on, so Stop is not called
            // on every idle frame. The fire countdown also pauses here.
            return;
        }
       
        LockOnTarget();

        if (useLaser)
        {
            Laser();
        }
        else
        {


        if(fireCountdown <= 0f)
        {
            Shoot();
            fireCountdown = 1f / fireRate;
        }


             fireCountdown -= Time.deltaTime;
        

        }

        }



        isJammed = false;



    }

    void LockOnTarget ()
    {
        Quaternion lookRotation =  Quaternion.LookRotation(target.position - transform.position);
        // Lerping by deltaTime times turnSpeed smooths the turn. Only the yaw is kept, so the body
        // never tilts up or down toward a target.
        Vector3 rotation = Quaternion.Lerp(turretBody.rotation, lookRotation, Time.deltaTime * turnSpeed).eulerAngles;
        turretBody.rotation = Quaternion.Euler(0f, rotation.y, 0f);

    }

    void Laser()
    {

        if (targetEnemy != null)
        {

            // Damage scales with frame time, so damageOverTime is a per-second amount; 30 over a
            // 0.02-second frame deals 0.6.
            targetEnemy.TakeDamage(damageOverTime * Time.deltaTime);
            targetEnemy.Slow(slowAmount);
        }



        if(!lineRenderer.enabled)
        {

        lineRenderer.enabled = true;
        laserEffect.Play();
        laser4.Play();        }

        lineRenderer.SetPosition(0, firePoint.position);
        lineRenderer.SetPosition(1, target.position);

        laserEffect.transform.position = target.position;

        // A speedy enemy gets LaserSpeedUp on every frame the beam is on it, whereas Shoot calls
        // SpeedUp once per shot.
        if(targetEnemy != null && targetEnemy.isSpeedy)
        {
            targetEnemy.LaserSpeedUp();
        }


    }

 

    void Shoot()
    {

        if (gunshot != null)
        {
            gunshot.Play();
        }

        GameObject bulletGO = Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
        Bullet bullet = bulletGO.GetComponent<Bullet>();

       if (bullet != null)
       bullet.Seek(target);

    if(targetEnemy != null && targetEnemy.isSpeedy)
        {
            targetEnemy.SpeedUp();
        }


    }

    	void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, range);
	}

}
