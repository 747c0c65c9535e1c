/*
 * Runs a batch of randomly chosen challenges and alternates each Next press between revealing an
 * answer and moving on. nextBtnPress drives challengeTick, which first freezes the player, shows
 * the solution and records the score, then on the following press hides the score and starts a
 * spin; Update animates the spin for 30 frames and then calls NextChallenge to swap in a new
 * prefab. Once the count reaches numberOfChallenges, the total is stored in PlayerPrefs and scene
 * 2 loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChallengeBatchController : MonoBehaviour
{
    public int difficultyLevel;
    public int numberOfChallenges = 10;
    private int challengeCount = 0;
    private bool answerShown = false;
    public GameObject playerControl;

    public GameObject ChallengeScore;
    public GameObject ChallengeProgress;
    public Text ChallengeDescription;
    public GameObject[] challengePrefabs;
    private GameObject currentChallenge;
    private float score = 0;
    private float totalScore = 0f;

    private bool isSpinning = false;
    /// <summary>
    /// Frames left in the current spin; 30 frames at 5 degrees each turn the challenge 150 degrees.
    /// </summary>
    private int spinTimer = 30;
    private Vector3 shapeMoveDirection = new Vector3(1, 0, 0);
    private int moveRotationDirection = 1;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            SceneManager.LoadScene(0);
        
        if (isSpinning)
        {
            if (spinTimer != 0)
            {
                MoveShape(shapeMoveDirection, moveRotationDirection);
                spinTimer--;
            }
        }
        // spinTimer only drops while spinning, so this fires once per spin, after the 30th moving
        // frame; it picks the next direction and turn sign and refills the timer before loading
        // the next challenge.
        if (spinTimer <= 0)
        {
            isSpinning = false;
            // The float overload is used because one bound is 1f, and the result is normalized to
            // unit length, so each spin moves 30 units in total.
            shapeMoveDirection = new Vector3(UnityEngine.Random.Range(-1, 1f), UnityEngine.Random.Range(-1, 1f), 0f).normalized;
            int[] dirs = new int[] {-1, 1};
            moveRotationDirection = dirs[UnityEngine.Random.Range(0, dirs.Length)];
            spinTimer = 30;
            NextChallenge();
        }
    }

    public void MoveShape(Vector3 direction, int rotation)
    {
        // The player is moved along with the challenge so their position relative to it is kept
        // during the spin.
        currentChallenge.transform.position += direction;
        playerControl.transform.position += direction;
        currentChallenge.transform.eulerAngles += new Vector3(0, 0, rotation * 5);
    }

    public void StartBatch()
    {
        // The batch settings and a zero score go to PlayerPrefs at the start; the final total
        // replaces scoreValue when the batch ends.
        PlayerPrefs.SetFloat("scoreValue", 0);
        PlayerPrefs.SetInt("numberOfChallenges", numberOfChallenges);
        PlayerPrefs.SetInt("difficultyLevel", difficultyLevel);
        NextChallenge();
    }

    public void NextChallenge()
    {
        if (currentChallenge != null)
        {
            // Unity destroys the object at the end of the frame, so the old challenge can still
            // exist briefly while the new one is instantiated.
            Destroy(currentChallenge);
        }
        GenerateChallenge();
    }

    public void GenerateChallenge()
    {
        int challengeIndex = UnityEngine.Random.Range(0, challengePrefabs.Length);
        // Each challenge is drawn uniformly from the prefab array and parented under this object,
        // so repeats are possible.
        currentChallenge = Instantiate(challengePrefabs[challengeIndex], transform);
        GameUtil.Status("Starting challenge " + currentChallenge.name);
        currentChallenge.BroadcastMessage("Begin");
        UpdateChallengeProgress();
    }

    public float GetScore()
    {
        return score;
    }

    public void HideChallengeScore()
    {
        ChallengeScore.SetActive(false);
        ChallengeDescription.text = string.Empty;
    }

    public string GetScoreComment(float score)
    {
        // Later checks overwrite earlier ones, so the smallest threshold the score falls below
        // wins, and a lower score means a closer answer; for example 4.3 passes the check against
        // 5 but not 2, giving GOOD, while 40 or more keeps the default.
        string comment = "TIME FOR AN EYE TEST?";
        if (score < 40)
            comment = "TRY HARDER";
        if (score < 30)
            comment = "QUITE FAR OFF";
        if (score < 20)
            comment = "NOT CLOSE";
        if (score < 10)
            comment = "NOT TOO BAD";
        if (score < 7)
            comment = "QUITE CLOSE";
        if (score < 5)
            comment = "GOOD";
        if (score < 2)
            comment = "VERY GOOD";
        if (score < 1)
            comment = "EXCELLENT";
        if (score < 0.1)
            comment = "NICE!";
        if (score < 0.05)
            comment = "OUTSTANDING!";
        if (score < 0.01)
            comment = "RARE ACHIEVEMENT!";
        if (score < 0.005)
            comment = "VERY NICE!";
        if (score < 0.001)
            comment = "HAX!";
        return comment;
    }

    public void UpdateChallengeProgress()
    {
        // Shown as a one-based position; challengeTick calls this before incrementing
        // challengeCount, so the revealed challenge keeps its own number.
        string current = (challengeCount + 1).ToString();
        string outOf = numberOfChallenges.ToString();
        ChallengeProgress.GetComponent<Text>().text = current + "/" + outOf;
    }

    public void ShowChallengeScore()
    {
        ChallengeScore.SetActive(true);
    }

    public void challengeTick()
    {
        GameObject background = GameObject.FindWithTag("Background");
        if (answerShown)
        {
            answerShown = false;
            HideChallengeScore();
            isSpinning = true;
            background.BroadcastMessage("ThawPlayer");
        }
        else
        {
            // The flag flips even when no challenge exists, so the next press still takes the
            // hide-and-spin branch.
            answerShown = true;
            if(currentChallenge != null)
            {
                background.BroadcastMessage("FreezePlayer");
                currentChallenge.BroadcastMessage("ShowSolution");
                score = currentChallenge.GetComponent<ChallengeController>().GetScore();
                totalScore += score;
                string scoreDecimal = score.ToString("0.00");

                string scoreTxt = scoreDecimal + "     " + GetScoreComment(score);
                ChallengeScore.GetComponent<Text>().text = scoreTxt;
                ShowChallengeScore();
                UpdateChallengeProgress();
                challengeCount++;
            }
        }
    }

    public void nextBtnPress()
    {
        if (!isSpinning)
        {
            // challengeCount rises on each reveal, so with 10 challenges the tenth reveal makes it
            // 10 and the next press ends the batch instead of spinning.
            if (challengeCount >= numberOfChallenges)
            {
                PlayerPrefs.SetFloat("scoreValue", totalScore);
                SceneManager.LoadScene(2);
            }
            else
                challengeTick();
        }
    }
}
