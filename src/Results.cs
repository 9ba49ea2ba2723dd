/*
 * Refreshes the results screen every frame from the HitBox and PenaltyArea counters. It shows note
 * counts, score, floored accuracy, a letter rank, and the best streak stored under the HighScore
 * pref.
 */
using UnityEngine;
using TMPro;

public class Results : MonoBehaviour
{
    public HitBox hitBox;
    public PenaltyArea penaltyArea;
    public TMP_Text perfectText;
    public TMP_Text greatText;
    public TMP_Text missText;
    public TMP_Text accuracyText;
    public TMP_Text scoreText;
    public TMP_Text comboText;
    public TMP_Text rankText;

    public float Accuracy()
    {
        float totalNotes = hitBox.perfectNote + hitBox.greatNote + penaltyArea.missedNote;
        // A perfect counts as a full note and a great as half. Example: 8 perfect, 4 great and 8
        // missed gives (8 + 2) / 20 * 100 = 50. With no notes at all, 0/0 gives NaN.
        float accuracy = ((hitBox.perfectNote * 1.00f) + (hitBox.greatNote * .50f)) / totalNotes * 100;
        return accuracy;
        
    }

    public string GetRank(){
        float accuracy = Accuracy();
        // Checked from the highest threshold down; 50 falls through to D, and so does NaN, which
        // fails every test.
        if(accuracy >= 100){
            return "SS";
        }

        if(accuracy >= 90){
            return "S";
        }

        if(accuracy >= 80){
            return "A";
        }

        if(accuracy >=70){
            return "B";
        }

        if(accuracy >= 60){
            return "C";
        }

        return "D";
    }

    void Update()
    {
        perfectText.text = Mathf.FloorToInt(hitBox.perfectNote).ToString();
        greatText.text = Mathf.FloorToInt(hitBox.greatNote).ToString();
        missText.text = Mathf.FloorToInt(penaltyArea.missedNote).ToString();
        accuracyText.text = Mathf.FloorToInt(Accuracy()).ToString() + "%";
        scoreText.text = Mathf.FloorToInt(hitBox.currentScore).ToString();
        comboText.text = PlayerPrefs.GetFloat("HighScore").ToString();
        rankText.text = GetRank();
    }
}
