/*
 * Trigger at the end of the lane. Each body carrying EnemyMove that enters it is hit with zero and
 * reported to HitBox as a miss. Each one also costs one health point, and that value drives the
 * animator's HealthIndex.
 */
using UnityEngine;
using UnityEngine.Events;

public class PenaltyArea : MonoBehaviour
{
    public HitBox hitBox;
    public float missedNote;
    public int currentHealth;
    public Animator anim;
    public UnityEvent Failed;

    void OnTriggerEnter2D(Collider2D collision)
    {
        EnemyMove enemy = collision.attachedRigidbody.GetComponent<EnemyMove>();
        if(enemy != null)
        {
            enemy.Hit(0f);
            hitBox.RegisterMiss(enemy);
            missedNote++;
            currentHealth--;
            anim.SetInteger("HealthIndex", currentHealth);
        }
    }

    void Update()
    {
        // Failure fires once, when health reaches -8.
        if(currentHealth <= -8)
        {
            // Clears the best streak that the results screen shows.
            PlayerPrefs.SetFloat("HighScore", 0);
            Failed.Invoke();
            enabled = false;
        }
    }
}
