/*
 * Two button handlers for a credits screen: one loads build scene 0, the other opens an external
 * web page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credit : MonoBehaviour 
{
	public void LoadMenu()
	{
		SceneManager.LoadScene (0);
	}
	public void Feedback()
    {
		Application.OpenURL("https://www.facebook.com/samplestudiopage");
	}
}
