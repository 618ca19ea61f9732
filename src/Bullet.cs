using UnityEngine;

/// <summary>
/// Flies to its target and damages it; goes when the target is gone.
/// </summary>
public class Bullet : MonoBehaviour
{
    private Transform target;

    public float speed = 70f;
    public int damage = 50;

    public void Seek (Transform _target)
    {
        target = _target;
    }

    void Update ()
    {
        if (target == null)
        {
            Destroy(gameObject);
            return;
        }

        Vector3 dir = target.position - transform.position;
        float distanceThisFrame = speed * Time.deltaTime;

        // Hits once the target is within this frame's flight.
        if (dir.magnitude <= distanceThisFrame)
        {
            HitTarget();
            return;
        }

        transform.position = transform.position + dir.normalized * distanceThisFrame;
    }

    void HitTarget ()
    {
        Enemy enemy = target.GetComponent<Enemy>();
        if (enemy != null)
        {
            enemy.TakeDamage(damage);
        }

        Destroy(gameObject);
    }
}
