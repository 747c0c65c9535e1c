using UnityEngine;

public class DontDie : MonoBehaviour {

    /// <summary>
    /// Stores the batch total as the last score, and as the level's best when the level has none
    /// yet (0) or a higher one, since lower is better; then saves.
    /// </summary>
    public void ActuallySaveScore()
    {
        PersistentDataControl data = PersistentDataControl.persistentData;
        float score = PlayerPrefs.GetFloat("scoreValue");
        data.score = score;
        switch (PlayerPrefs.GetInt("difficultyLevel"))
        {
            case 0:
                data.easyScore = Best(data.easyScore, score);
                break;
            case 1:
                data.mediumScore = Best(data.mediumScore, score);
                break;
            case 2:
                data.hardScore = Best(data.hardScore, score);
                break;
        }
        data.Save();
    }

    float Best(float best, float score)
    {
        return best == 0 || score < best ? score : best;
    }
}
