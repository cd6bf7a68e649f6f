using UnityEngine;

/// <summary>
/// Sits in the GamePlay scene, so each level counts its score from 0.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public static int Score;
    public static System.Action onScoreUpdate;

    void Awake()
    {
        Score = 0;
    }

    public static void AddScore(int points)
    {
        Score += points;
        if (onScoreUpdate != null)
        {
            onScoreUpdate();
        }
    }
}
