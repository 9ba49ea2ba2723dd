using UnityEngine;

/// <summary>
/// A note: it moves left toward the hit line until it is hit or missed.
/// </summary>
public class EnemyMove : MonoBehaviour
{
    public float speed;

    void Update()
    {
        transform.position += Vector3.left * speed * Time.deltaTime;
    }

    public void Hit(float delay)
    {
        Destroy(gameObject, delay);
    }
}
