/*
 * Each frame, shows HitBox's score in two labels and the current streak in a third. It saves the
 * streak under the HighScore pref whenever it beats the stored value, which defaults to zero.
 */
using UnityEngine;
using TMPro;

public class ScoreDisplay : MonoBehaviour
{
    public HitBox hitBox;

    public TMP_Text scoreText;

    public TMP_Text scoreText2;

    public TMP_Text comboText;


    void Update()
    {
        scoreText.text = Mathf.FloorToInt(hitBox.currentScore).ToString();
        scoreText2.text = Mathf.FloorToInt(hitBox.currentScore).ToString();
        comboText.text = Mathf.FloorToInt(hitBox.streak).ToString();
        if(hitBox.streak > PlayerPrefs.GetFloat("HighScore", 0))
        {
            PlayerPrefs.SetFloat("HighScore", hitBox.streak);
        }
    }
}
