/*
 * Runs one level: it spawns the player's birds, hands control to them one at a time, and tracks
 * pause, loss and win. Enemy birds report kills through BirdCountUpdate, and player birds call
 * NextBird and GameOver. Thrown birds decrement birdNum, which the win branch turns into a star
 * score saved to PlayerPrefs along with the highest unlocked level. OnGUI draws a pause button
 * during play and an overlay with navigation buttons once paused, lost or won. The Escape path in
 * Update and the OnGUI buttons share the pause flag and Time.timeScale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class GameControllerJS : MonoBehaviour
{
    public Transform startPos;
    private int sceneNum;
    public int birdNum = 5;
    public int startStarCount = 2;
    public GameObject bird;
    public int enemyBirdNum;
    public Texture levelNumIcon;
    public Texture boxBG;
    public Texture pauseIcon;
    public Texture playIcon;
    public Texture restartIcon;
    public Texture levelIcon;
    public Texture nextLevelIcon;
    public Texture menuIcon;
    public Texture soundIcon;
    public Texture muteIcon;
    public Texture questionIcon;
    public Texture starBG;
    public Texture starIcon;
    private int starAchieved = 2;
    public GUIStyle style;
    private string failText = "Game Over!!!";
    private string pauseText = "Paused!!!";
    private string winText = "You Win!!!";
    private string headText = "Null";
    private bool pause;
    private bool gameOver;
    private bool levelWin;
    private int _lastBirdNum;
    private float sw;
    private float sh;
    /// <summary>
    /// Indexes 0 to 2 are the left, middle and right overlay buttons; iconRect only ever fills 0
    /// and 1.
    /// </summary>
    private Rect[] buttonRect = new Rect[3];
    private Rect[] iconRect = new Rect[3];
    private Rect textRect;
    private Rect[] starRect = new Rect[3];
    private bool soundOn = true;
    public float distance = 0.5f;

    public virtual IEnumerator Start()
    {
        // timeScale is global and persists across scene loads, so without this a restart from the
        // paused overlay would begin frozen.
        Time.timeScale = 1f;
        sceneNum = SceneManager.GetActiveScene().buildIndex;
        sw = Screen.width;
        sh = Screen.height;
        style.fontSize = (int)(sh * 0.17f);
        float bw = sw * 0.12f;
        float gap = sw * 0.03f;
        float iwh = sh * 0.1f;
        float swh = sh * 0.15f;
        float sGap = sw * 0.05f;

        for (int i = 0; i < 3; i++)
        {
            // Clamp gives 1, 1 and 1.5, so the right button is half again as tall; subtracting bh
            // from one baseline keeps all three bottoms level.
            float bh = sh * 0.12f * Mathf.Clamp(i, 1f, 1.5f);
            buttonRect[i] = new Rect((sw - bw * 3f) / 2f - gap + (bw + gap) * i, sh * 0.8f - bh - 20f, bw, bh);

            if (i < 2)
            {
                iconRect[i] = new Rect(sw / 2f - iwh * 1.5f + iwh * 1.75f * i, sh * 0.5f - 20f, iwh, iwh);
            }

            starRect[i] = new Rect((sw - swh * 3f) / 2f - sGap + (swh + sGap) * i, sh * 0.4f, swh, swh);
        }

        textRect = new Rect(sw * 0.25f, sh * 0.2f, sw * 0.5f, sh * 0.2f);

        // Birds appear one every 0.25 s, each placed distance further right of startPos, and only
        // after all of them exist does NextBird pick one.
        for (int j = 0; j < birdNum; j++)
        {
            Vector3 birdPos = startPos.position + Vector3.right * distance * j;
            Instantiate(bird, birdPos, Quaternion.identity);
            yield return new WaitForSeconds(0.25f);
        }

        // _lastBirdNum counts down as an index into the Player-tagged objects; NextBird decrements
        // it before use, so the first pick is index birdNum - 1.
        _lastBirdNum = birdNum;

        NextBird();
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!gameOver && !levelWin)
            {
                if (!pause)
                {
                    headText = pauseText;
                    pause = true;
                    // A zero timeScale halts physics, movement and WaitForSeconds while OnGUI
                    // keeps drawing.
                    Time.timeScale = 0f;
                }
                else
                {
                    pause = false;
                    Time.timeScale = 1f;
                }
            }
        }
    }

    public virtual void GameOver()
    {
        // A loss is ignored once the level is won or while paused, so a last bird fading out after
        // the final enemy dies does not override the win.
        if (!gameOver && !levelWin && !pause)
        {
            gameOver = true;
            headText = failText;
        }
    }

    public virtual void BirdCountUpdate()
    {
        enemyBirdNum--;
        if (enemyBirdNum <= 0)
        {
            headText = winText;
            levelWin = true;
            // Stars come from unthrown birds: with startStarCount 2, winning with one bird spare
            // gives min(3, 3) = 3 stars, and with none spare it gives 2.
            starAchieved = Mathf.Min(startStarCount + birdNum, 3);
            int savedStars = PlayerPrefs.GetInt("Level" + sceneNum.ToString("00") + "Star");
            // The saved rating only rises, so a worse replay keeps the old value.
            PlayerPrefs.SetInt("Level" + sceneNum.ToString("00") + "Star", Mathf.Max(starAchieved, savedStars));
            int savedMaxScene = PlayerPrefs.GetInt("MaxSceneNum");
            // Level numbers are sceneNum - 1, so winning scene 3 records 2, which lets the level
            // select unlock button index 2, the following level.
            PlayerPrefs.SetInt("MaxSceneNum", Mathf.Max(savedMaxScene, sceneNum - 1));
        }
    }

    public virtual void NextBird()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        _lastBirdNum--;
        // The active bird is enlarged by 1/0.75, about 1.33 times.
        players[_lastBirdNum].transform.localScale = players[_lastBirdNum].transform.localScale / 0.75f;
        PsychoBirdJS component = players[_lastBirdNum].GetComponent<PsychoBirdJS>();
        // Index 0 is the final bird; its Eliminate reports GameOver instead of asking for another
        // bird.
        if (_lastBirdNum == 0)
        {
            component.lastBird = true;
        }
        else
        {
            component.lastBird = false;
        }
        // Enabling the component lets this bird's Update and touch handling run.
        component.enabled = true;
        Camera.main.GetComponent<PsychoCameraJS>().Reset(players[_lastBirdNum]);
    }

    public virtual void OnGUI()
    {
        if (pause || gameOver || levelWin)
        {
            GUI.Box(new Rect(0f, 0f, sw, sh), string.Empty);
            GUI.Box(new Rect(sw * 0.25f - 5f, sh * 0.2f - 5f, sw * 0.5f + 10f, sh * 0.6f + 10f), boxBG);
            GUI.DrawTexture(new Rect(sw * 0.25f, sh * 0.2f, sw * 0.5f, sh * 0.6f), boxBG);
            GUI.DrawTexture(new Rect(sw * 0.2f, sh * 0.15f, sh * 0.2f, sh * 0.2f), levelNumIcon);
            // The level number is sceneNum - 1, so scene 2 shows 01.
            GUI.Label(new Rect(sw * 0.2f, sh * 0.15f, sh * 0.2f, sh * 0.2f), (sceneNum - 1).ToString("00"), style);
            GUI.Label(textRect, headText, style);

            // Each button gets an empty label and its icon is painted over it afterwards; scene 1
            // is the scene MainMenuJS.Play opens, and scene 0 is the menu.
            if (GUI.Button(buttonRect[0], string.Empty))
            {
                SceneManager.LoadScene(1);
            }

            GUI.DrawTexture(buttonRect[0], levelIcon);

            if (GUI.Button(buttonRect[1], string.Empty))
            {
                SceneManager.LoadScene(sceneNum);
            }

            GUI.DrawTexture(buttonRect[1], restartIcon);

            // The right button depends on state: it resumes when paused, opens the next scene
            // after a win, and goes to scene 0 after a loss.
            if (pause)
            {
                if (GUI.Button(buttonRect[2], string.Empty))
                {
                    pause = false;
                    Time.timeScale = 1f;
                }

                GUI.DrawTexture(buttonRect[2], playIcon);
            }
            else if (levelWin)
            {
                if (GUI.Button(buttonRect[2], string.Empty))
                {
                    SceneManager.LoadScene(sceneNum + 1);
                }

                GUI.DrawTexture(buttonRect[2], nextLevelIcon);
            }
            else
            {
                if (GUI.Button(buttonRect[2], string.Empty))
                {
                    SceneManager.LoadScene(0);
                }

                GUI.DrawTexture(buttonRect[2], menuIcon);
            }

            if (levelWin)
            {
                for (int i = 0; i < 3; i++)
                {
                    GUI.DrawTexture(starRect[i], starBG);
                    // Filled stars cover the backgrounds of the first starAchieved slots.
                    if (i < starAchieved)
                    {
                        GUI.DrawTexture(starRect[i], starIcon);
                    }
                }
            }
            else
            {
                if (GUI.Button(iconRect[0], string.Empty))
                {
                    // Clicking the question icon ends this OnGUI pass early, so the sound toggle
                    // below is skipped for that frame.
                    return;
                }

                GUI.DrawTexture(iconRect[0], questionIcon);
                Texture texture;
                if (!soundOn)
                {
                    texture = muteIcon;
                }
                else
                {
                    texture = soundIcon;
                }
                if (GUI.Button(iconRect[1], string.Empty))
                {
                    soundOn = !soundOn;

                    if (!soundOn)
                    {
                        // AudioListener.volume is global, so muting silences every source; soundOn
                        // is not saved and resets when a scene loads.
                        AudioListener.volume = 0;
                    }
                    else
                    {
                        AudioListener.volume = 1f;
                    }
                }

                GUI.DrawTexture(iconRect[1], texture);
            }
        }
        else
        {
            // During play only a square pause button in the top-right corner is drawn.
            if (GUI.Button(new Rect(sw - sh * 0.1f - 5f, 5f, sh * 0.1f, sh * 0.1f), string.Empty))
            {
                headText = pauseText;
                pause = true;
                Time.timeScale = 0f;
            }

            GUI.DrawTexture(new Rect(sw - sh * 0.1f - 5f, 5f, sh * 0.1f, sh * 0.1f), pauseIcon);
        }
    }
}
