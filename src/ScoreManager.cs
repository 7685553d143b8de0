using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The score shown during play, the score and best score on the game-over screen, and the stars
/// picked up in play.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public static ScoreManager Instance;
    public static int score;
    public Text scoreText, gameOverScoreText, bestScoreText;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void IncreaseScore()
    {
        score++;
        ShowScore();
    }

    public void ShowScore()
    {
        scoreText.text = score.ToString();
        scoreText.gameObject.SetActive(true);
    }

    public void HideScore()
    {
        scoreText.gameObject.SetActive(false);
    }

    public void ShowGameOverScore(int best)
    {
        gameOverScoreText.text = score.ToString();
        bestScoreText.text = Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.best)) + " " + best;
    }

    /// <summary>
    /// One star for a star picked up in a ring's gap.
    /// </summary>
    public static void GiveStar()
    {
        IStore.Give(IStoreIDS.VIRTUAL_CURRENCY, 1);
    }
}
