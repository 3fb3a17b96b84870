/*
 * Runs a per-level stopwatch, shows the elapsed and best times as minutes:seconds:hundredths, and
 * stores the best time for each scene build index in PlayerPrefs as a string. Start or reset
 * begins timing and loads the record. Update then refreshes the display every frame until endLevel
 * compares the result, saves a faster time and disables the component, which freezes currentTime
 * for getTime.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerTimer : MonoBehaviour {
    float deltaTime;
    float startTime;
    public TextMesh scoreText;
    public TextMesh highScoreText;
    public GameObject resultsObject;
    public GameObject newHighScoreObject;
    TimeSpan currentTime;
    TimeSpan bestTime;

    /// <summary>
    /// Counts the frames left before the best time is read again after reset; 3 means the reread
    /// happens on the third Update.
    /// </summary>
    int loadHighAgain;

	void Start () {
		startTime = Time.time;
        // A stored 0, which is also the default when no key exists, means no record yet.
        bestTime = TimeSpan.FromMilliseconds(getBestStageTime());

        scoreText.text = formatTime(0);
        setHighScoreText();
	}

    public void reset() {
        Start();

        loadHighAgain = 3;
        this.enabled = true;
    }

	void Update () {
        // due scene loading race condition, try to load unity prefs repeatedly for a bit
        if (loadHighAgain > 0) {
            loadHighAgain--;
            if (loadHighAgain <= 0) {
                bestTime = TimeSpan.FromMilliseconds(getBestStageTime());
                print(SceneManager.GetActiveScene().name);
            }
        }
        setHighScoreText();

        currentTime = TimeSpan.FromSeconds(Time.time - startTime);
        scoreText.text = formatTime(currentTime.TotalMilliseconds);

        if (Debug.isDebugBuild) {
            if (Input.GetKeyDown(KeyCode.T)) {
                PlayerPrefs.DeleteAll();
            }
        }
	}

    public double getTime() {
        return currentTime.TotalMilliseconds;
    }

    public void endLevel() {
        // A best of 0 counts as no record, so the first finish is always saved.
        if (bestTime.TotalMilliseconds <= 0 || currentTime.TotalMilliseconds < bestTime.TotalMilliseconds) {
            // The new-record marker shows only when an earlier record existed and was beaten, not
            // on a first finish.
            newHighScoreObject.SetActive(bestTime.TotalMilliseconds > 0);
            bestTime = currentTime;
            setBestStageTime(currentTime.TotalMilliseconds);
            setHighScoreText();
        } else {
            newHighScoreObject.SetActive(false);
        }

        this.enabled = false;
    }

    public void displayEndText() {
        resultsObject.SetActive(true);
    }

    double getBestStageTime() {
        // The key is "Score" plus the active scene's build index, so each level keeps its own
        // record.
        return double.Parse(PlayerPrefs.GetString("Score" + SceneManager.GetActiveScene().buildIndex, "0"));
    }

    void setBestStageTime(double time) {
        PlayerPrefs.SetString("Score" + SceneManager.GetActiveScene().buildIndex, time.ToString());
    }

    void setHighScoreText() {
        highScoreText.text = formatTime(bestTime.TotalMilliseconds);
    }

    /// <summary>
    /// Formats as minutes:seconds:hundredths with hours folded into the minutes, e.g. 75,340 ms
    /// gives "01:15:34", and 5,000 ms gives "00:05:00", the missing fraction filled as "00".
    /// 1 h 2 min 3 s gives "62:03:00".
    /// </summary>
    public static string formatTime(double time) {
        TimeSpan timeSpan = TimeSpan.FromMilliseconds(time);
        // TimeSpan.ToString gives hh:mm:ss plus a seven-digit fraction only when the fraction is
        // non-zero, so the next two splits read hours and then minutes, whatever the variable
        // names say.
        string formatted = timeSpan.ToString();
        int minutes = int.Parse(formatted.Split(':')[0]);
        formatted = Regex.Replace(formatted, @"^[^:]*:(.*)", "$1");
        int seconds = int.Parse(formatted.Split(':')[0]);
        formatted = Regex.Replace(formatted, @"^[^:]*:(.*)", "$1");

        // Hours are folded into minutes here: 1 h 2 min gives 2 + 60 = 62.
        seconds += 60 * minutes;
        formatted = (seconds >= 10 ? string.Empty : "0") + seconds.ToString() + ":" + formatted;
        if (!formatted.Contains(".")) {
            formatted = formatted + ".00";
        }

        string decimalDigits = formatted.Split('.')[1];
        // Keeps the first two fraction digits and drops the rest, so 0.3459999 s shows as 34.
        formatted = formatted.Split('.')[0] + ":" + decimalDigits.Substring(0, 2);

        return formatted;
    }
}
