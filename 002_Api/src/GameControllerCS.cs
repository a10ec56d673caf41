/*
 * Runs one level. Start counts the enemy birds tagged "Bird", lays out the GUI rectangles from the
 * screen size, and starts a coroutine that spawns the player birds before handing control to one
 * of them and to the camera. Enemy birds call GameOver when they reach their target and
 * BirdCountUpdate when they are killed; once the count reaches zero, Win runs after a 2-second
 * wait and saves stars and progress to PlayerPrefs. Pause, loss and win all freeze play and switch
 * OnGUI from a single pause button to an overlay panel whose buttons depend on which of the three
 * states is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class GameControllerCS : MonoBehaviour {
	public GameObject bird;
	public Transform startPos;
	public int startStarCount = 1;
	public int birdNum = 2;
	public float birdDistance = 0.5f;

	public Texture levelNumIcon, boxBG, pauseIcon, playIcon, restartIcon;
	public Texture levelIcon, nextLevelIcon, menuIcon;
    public Texture soundIcon, muteIcon;
    public Texture questionIcon;
	public Texture starBG, starIcon;
	public GUIStyle style;

    //UI세팅, 뮤트, 게임오버, 레벨 승리 글자, 시작, 일시중지

    private bool soundOn = true;
    private string failText = "Game Over!!!";
	private string pauseText = "Paused!!!";
	private string winText = "You Win!!!";
	private string headText = "Null";
	/// <summary>
	/// Filled once in Start and reused every OnGUI call, so they follow the screen size at level
	/// start only.
	/// </summary>
	private Rect[] buttonRect = new Rect[3];
	private Rect[] iconRect = new Rect[3];
	private Rect[] starRect = new Rect[3];
	private int sceneNum;
	private int starAchieved;
	private int enemyBirdNum;
	/// <summary>
	/// Pause, game over and level win each open the overlay; game over and win also block the
	/// Escape toggle.
	/// </summary>
	private bool pause, gameOver, levelWin;
	private float sw, sh;
	private Rect textRect;
	private GameObject lastBird;
	
	void Start()
	{
		Application.targetFrameRate = 70;
		Time.timeScale = 1;
		sceneNum = SceneManager.GetActiveScene().buildIndex; //로드된 씬의 빌드 수를 파악한다.
		enemyBirdNum = GameObject.FindGameObjectsWithTag("Bird").Length; //bird는 태그 하나로 묶어서 찻는다.
		sw = Screen.width; //현재 화면의 가로 사이즈
		sh = Screen.height; //현재 화면의 세로 크기

        style.fontSize = Mathf.FloorToInt(sh * 0.1f);//글자 크기

        float buttonWidth = (sw * 0.12f);//버튼 크기
        float buttonWidthSpacing = sw * 0.03f;//버튼 간격
        float iconSize = sh * 0.1f;//아이콘 크기
        float starSize = sh * 0.15f;//별 크기
        float starSpacing = sw * 0.05f; //별 간격

		for(int i=0; i<3; i++)
		{
			// The clamp gives heights of factor 1, 1 and 1.3 for i = 0, 1, 2, so the third button
			// is taller.
			float rectH = sh * 0.15f * Mathf.Clamp(i, 1.0f, 1.3f);

			// Example with a 1000x500 screen: width 120 and gap 30 put the buttons at x 290, 440
			// and 590. Their tops are at 400 - height - 20, which gives 305, 305 and 282.5.
			buttonRect[i] = new Rect((sw - buttonWidth * 3) / 2 - buttonWidthSpacing + (buttonWidth + buttonWidthSpacing) * i, sh * 0.8f -rectH - 20, buttonWidth, rectH);
			if(i < 2){
				// Only two icons, question and sound, use this array, so index 2 stays unset.
				iconRect[i] = new Rect(sw / 2 - iconSize * 1.5f + iconSize * 1.75f * i, sh * 0.45f - 20, iconSize, iconSize);
			}
			starRect[i] = new Rect((sw - starSize * 3) / 2 - starSpacing + (starSize + starSpacing) * i, sh * 0.4f, starSize, starSize);
		}
		
		textRect = new Rect(sw * 0.25f, sh * 0.2f, sw * 0.5f, sh * 0.2f);
		
		StartCoroutine(LauchBird());
		soundOn = PlayerPrefs.GetInt("SoundOn", 1) == 1;
	}
	
	IEnumerator LauchBird()
	{
		// Each bird is placed birdDistance further right and 0.1 s after the previous one; once
		// all have spawned, one is activated and the camera is pointed at it.
		for(int i=0; i<birdNum; i++)
		{
			Vector3 birdPos = startPos.position + Vector3.right * birdDistance * i;
			Instantiate(bird, birdPos, Quaternion.identity);
			yield return new WaitForSeconds(0.1f);
		}
		NextBird();
		ChangeCameraTarget();
    }

    void Update()
    {
        // Escape toggles pause only during play, and timeScale 0 stops all scaled-time movement
        // and waits.
        if (Input.GetKeyDown(KeyCode.Escape) && !gameOver && !levelWin)        //게임오버나 level 승리가 아닐 때
        {
            if (!pause)     // 일시정지가 아니면
            {
                headText = pauseText;
                pause = true;
                Time.timeScale = 0;
            }
            else        //일시정지 중이면
            {
                pause = false;
                Time.timeScale = 1;
            }
        }
    }
        	
	
	public void GameOver()
	{
		// The enemy-count check means an enemy reaching its target during the 2-second wait before
		// Win cannot cause a loss.
		if(gameOver || levelWin || pause || enemyBirdNum <= 0) return; //gameover/ win / pause 중 이거나 남은 적비둘기가 없을 시 
		
		gameOver = true;
		headText = failText;
		Camera.main.GetComponent<PsychoCameraCS>().enabled = false;
		
		// Disabling every player bird script removes control from the player for the rest of the
		// scene.
		PsychoBirdCS[] allBird = FindObjectsOfType(typeof(PsychoBirdCS)) as PsychoBirdCS[];
		
		if(allBird.Length != 0)
		{
			foreach(PsychoBirdCS myBird in allBird)
			{
				myBird.enabled = false;//비둘기 조작방식을 OFF 
			}
		}
        GetComponent<GoogleMobileAdsDemoScript>().ShowPlayer(); //광고 실행 함수 
    }
	
	public void BirdCountUpdate()
	{
		enemyBirdNum--;
		
		if(enemyBirdNum <= 0)
			StartCoroutine(Win());
	}
	
	/// <summary>
	/// WaitForSeconds runs on scaled time, so pausing during this wait holds back the win.
	/// </summary>
	IEnumerator Win()
	{
		yield return new WaitForSeconds(2);
		headText = winText;
		levelWin = true;
		// With the defaults this is min(1 + 2, 3) = 3 stars.
		starAchieved = Mathf.Min(startStarCount + birdNum, 3);//별의 수 계산 
		
		// The key uses the two-digit build index, e.g. scene 3 reads and writes "Level03Star".
		// Only a better score replaces the stored one.
		int previousStarAchieved = PlayerPrefs.GetInt("Level" + sceneNum.ToString("00") + "Star");
		PlayerPrefs.SetInt("Level" + sceneNum.ToString("00") + "Star", Mathf.Max(starAchieved, previousStarAchieved));
		int maxSceneNum = PlayerPrefs.GetInt("MaxSceneNum");
		PlayerPrefs.SetInt("MaxSceneNum", Mathf.Max(maxSceneNum, sceneNum - 1));
		
		Camera.main.GetComponent<PsychoCameraCS>().enabled = false;
        GetComponent<GoogleMobileAdsDemoScript>().ShowPlayer(); //광고 실행 함수 

    }
	
	public void NextBird()
	{
		GameObject[] allBird = GameObject.FindGameObjectsWithTag("Player");//모든 비둘기를 찾는다 
		// Picks the element at index birdNum - 1 in the order the tag search returns.
		lastBird = allBird[birdNum - 1];//마지막 비둘기 
		
		PsychoBirdCS lastBirdScript = lastBird.GetComponent<PsychoBirdCS> ();
		lastBirdScript.enabled = true;//비둘기 조작 실행
		lastBirdScript.lastBird = birdNum == 1;//마지막 비둘기일시 카메라 컨트롤하게
	}
	
	public void ChangeCameraTarget()
	{
		Camera.main.GetComponent<PsychoCameraCS>().Reset(lastBird); //PsychoCameraCS 에 lastBird 값 넣어주기 
	}
	
    void OnGUI()
    {
        if (pause || gameOver || levelWin)    //일시정지, 게임오버, 레벨 승리인 경우에만 
        {
            // The empty full-screen box dims the game behind the panel.
            GUI.Box(new Rect(0, 0, sw, sh), string.Empty); //화면 필터 씌우기 
            GUI.Box(new Rect(sw * 0.25f - 5, sh * 0.2f - 5, sw * 0.5f + 10, sh * 0.6f + 10), boxBG);//타이틀 BG
            GUI.DrawTexture(new Rect(sw * 0.25f, sh * 0.2f, sw * 0.5f, sh * 0.6f), boxBG);//타이틀 BG

            GUI.Label(textRect, headText, style);//타이틀 글자 

            GUI.DrawTexture(new Rect(sw * 0.2f, sh * 0.15f, sh * 0.2f, sh * 0.2f), levelNumIcon); //타이틀 상단 심벌 
            // Shows the build index minus one, e.g. "02" for scene 3.
            GUI.Label(new Rect(sw * 0.2f, sh * 0.15f, sh * 0.2f, sh * 0.2f), (sceneNum - 1).ToString("00"), style);//심벌내 숫자 

            // Each button uses GUIStyle.none, so it is an invisible click area, and the image is
            // drawn over the same rect afterwards.
            if (GUI.Button(buttonRect[0], string.Empty, GUIStyle.none))//레벨 선택창 돌아가기 버튼 
            {
                SceneManager.LoadScene(1);
            }
            GUI.DrawTexture(buttonRect[0], levelIcon); //레벨 선택창 돌아가기 버튼 이미지

            if (GUI.Button(buttonRect[1], string.Empty, GUIStyle.none))//다시시작 버튼 
            {
                SceneManager.LoadScene(sceneNum);
            }
            GUI.DrawTexture(buttonRect[1], restartIcon); //다시시작 버튼 이미지

            // The third button depends on state: resume when paused, next build scene after a win,
            // and scene 0 after a loss.
            if (pause)
            {
                if (GUI.Button(buttonRect[2], string.Empty, GUIStyle.none))
                {
                    pause = false;
                    Time.timeScale = 1;
                }
                GUI.DrawTexture(buttonRect[2], playIcon);
            }
            else if (levelWin)
            {
                if (GUI.Button(buttonRect[2], string.Empty, GUIStyle.none))
                {
                    SceneManager.LoadScene(sceneNum + 1);
                }
                GUI.DrawTexture(buttonRect[2], nextLevelIcon);
            }
            else
            {
                if (GUI.Button(buttonRect[2], string.Empty, GUIStyle.none))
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
                    // Fills the first starAchieved slots over the empty star backgrounds.
                    if (i < starAchieved)
                        GUI.DrawTexture(starRect[i], starIcon); //승리하면 별 
                }
            }
            else
            {
                if (GUI.Button(iconRect[0], string.Empty, GUIStyle.none))  //물음표 버튼 
                {
                    return;
                }
                GUI.DrawTexture(iconRect[0], questionIcon);  //물음표 버튼 이미지

                Texture soundIconTexture = soundOn ? soundIcon : muteIcon; //사운드 온 오프 

                if (GUI.Button(iconRect[1], string.Empty, GUIStyle.none))//사운드 On Off
                {
                    // The toggle is applied to the global listener volume at once and saved as 1
                    // or 0 under "SoundOn", which Start reads back.
                    soundOn = !soundOn;
                    AudioListener.volume = soundOn ? 1 : 0;
                    int soundInt = soundOn ? 1 : 0;
                    PlayerPrefs.SetInt("SoundOn", soundInt);
                }
                GUI.DrawTexture(iconRect[1], soundIconTexture);//사운드 On Off
            }
        }
        else
        {
            // While playing, this top-right button is the only GUI element; it pauses just as
            // Escape does.
            if (GUI.Button(new Rect(sw - sh * 0.125f - 5, 5, sh * 0.125f, sh * 0.125f), string.Empty, GUIStyle.none))//일시정지 버튼 
            {
                headText = pauseText;
                pause = true;
                Time.timeScale = 0;
            }
            GUI.DrawTexture(new Rect(sw - sh * 0.125f - 5, 5, sh * 0.125f, sh * 0.125f), pauseIcon);
        }
    }
}
