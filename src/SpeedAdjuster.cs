using UnityEngine;

public class SpeedAdjuster : MonoBehaviour
{

    public Transform hitLine;
    public float additionalDelay;
    public float predelay;
    public AudioSource audioSource;
    private float timer;

    private void Awake()
    {
        // Play then Pause in Start keeps the clip loaded but held at its start until Update
        // resumes it.
        audioSource.Play();
    }

    void Start()
    {
        audioSource.Pause();
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawLine(transform.position, hitLine.position);

        // Directly referencing speed from a child, keeping it simple
        EnemyMove enemyMove = transform.GetChild(0).GetComponent<EnemyMove>();
        if(enemyMove != null)
        {
            // Travel time for notes to reach the line: 10 units at speed 5 gives a predelay of 2
            // seconds.
            predelay = transform.position.x - hitLine.position.x;
            predelay = predelay / enemyMove.speed;
        }
    }

    void Update()
    {
        // Music starts additionalDelay seconds before notes reach the line, once; predelay is only
        // refreshed in the editor by gizmo drawing.
        if (!audioSource.isPlaying && timer >= predelay - additionalDelay)
        {
            audioSource.Play();
            enabled = false;
        }
        timer += Time.deltaTime;
    }
}
