/*
 * Draws a paged grid of levels from PlayerPrefs progress: unlocked levels appear as numbered
 * buttons with their saved stars and the others as locks. Corner buttons return to the menu or
 * switch between two pages of ten.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
internal class Level
{
	public float levelName;
	public int starAchieved;
	public bool unlock;
}
[Serializable]
public class LevelSelectScriptJS : MonoBehaviour
{
	public Texture nextIcon;

	public Texture menuIcon;

	public Texture lockTexture;

	public Texture star;

	public Texture starBG;

	public GUIStyle style;

	private int startInt;

	private int maxSceneNum = 4;

	private float sw;

	private float sh;

	private float gap;

	private float bh;

	public virtual void Start()
	{
		sw = Screen.width;
		sh = Screen.height;
		bh = sh * 0.225f;
		// Five buttons of width bh leave six equal gaps across the screen width.
		gap = (sw - bh * 5f) / 6f;
		style.fontSize = (int)(sh * 0.15f);
		// GetInt returns 0 before any level is won, so only the first button is unlocked; this
		// replaces the field's initial 4.
		maxSceneNum = PlayerPrefs.GetInt("MaxSceneNum");
	}

	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(sw * 0f + 5f, sh * 0.85f - 5f, sw * 0.15f, sh * 0.15f), string.Empty))
		{
			SceneManager.LoadScene(0);
		}
		GUI.DrawTexture(new Rect(sw * 0f + 5f, sh * 0.85f - 5f, sw * 0.15f, sh * 0.15f), menuIcon);
		if (GUI.Button(new Rect(sw * 0.85f - 5f, sh * 0.85f - 5f, sw * 0.15f, sh * 0.15f), string.Empty))
		{
			// Toggles between levels 1–10 and 11–20.
			startInt = ((startInt != 0) ? 0 : 10);
		}
		GUI.DrawTexture(new Rect(sw * 0.85f - 5f, sh * 0.85f - 5f, sw * 0.15f, sh * 0.15f), nextIcon);
		for (int i = startInt; i < startInt + 10; i++)
		{
			float x = (sw - (bh + gap) * 5f) / 2f + gap / 2f + (bh + gap) * (i % 5);
			// i % 5 picks the column; the first five of a page go in the top row, the rest in the
			// second.
			float y = ((i % 10 < 5) ? (sh * 0.15f) : (sh * 0.5f));
			if (i < maxSceneNum + 1)
			{
				if (GUI.Button(new Rect(x, y, bh, bh), (i + 1).ToString("00"), style))
				{
					// Button i is level i + 1 in scene i + 2, matching GameControllerJS's sceneNum
					// - 1 numbering and its Level##Star keys.
					SceneManager.LoadScene(i + 2);
				}
				int stars = PlayerPrefs.GetInt("Level" + (i + 2).ToString("00") + "Star");
				for (int j = 0; j < 3; j++)
				{
					Rect screenRect = new Rect(x + bh / 3f * j, y + bh, bh / 3f, bh / 3f);
					GUI.DrawTexture(screenRect, starBG);
					if (stars > j)
					{
						GUI.DrawTexture(screenRect, star);
					}
				}
			}
			else
			{
				GUI.DrawTexture(new Rect(x, y, bh, bh), lockTexture);
			}
		}
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SceneManager.LoadScene(0);
		}
	}
}
