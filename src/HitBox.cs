/*
 * Judges hits at the line. Notes queue in the order they enter its trigger. Each Hit press while
 * unpaused takes the oldest note. If it lies within perfectRange of the line's x it scores 100 and
 * a perfect, otherwise 50 and a great; either way the streak rises and the note is destroyed.
 * RegisterMiss drops a note and resets the streak. Hit listens only while enabled.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trigger on the hit line: notes entering it are in range, and the Hit action judges the oldest.
/// </summary>
public class HitBox : MonoBehaviour
{
    public float perfectNote;
    public float greatNote;
    public float currentScore;
    public float streak;
    public float perfectRange;
    CharacterInput controls;
    List<EnemyMove> notesInRange = new List<EnemyMove>();

    void Awake()
    {
        controls = new CharacterInput();
        controls.InGame.Hit.performed += ctx => Hit();
    }

    void OnEnable()
    {
        controls.InGame.Hit.Enable();
    }

    void OnDisable()
    {
        controls.InGame.Hit.Disable();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        EnemyMove enemy = collision.attachedRigidbody.GetComponent<EnemyMove>();
        if(enemy != null)
        {
            notesInRange.Add(enemy);
        }
    }

    void Hit()
    {
        if (PauseMenu.gameIsPaused || notesInRange.Count == 0) return;

        EnemyMove note = notesInRange[0];
        if (Mathf.Abs(note.transform.position.x - transform.position.x) <= perfectRange)
        {
            perfectNote++;
            currentScore += 100;
        }
        else
        {
            greatNote++;
            currentScore += 50;
        }
        streak++;
        notesInRange.RemoveAt(0);
        note.Hit(0f);
    }

    public void RegisterMiss(EnemyMove enemy)
    {
        notesInRange.Remove(enemy);
        streak = 0;
    }
}
