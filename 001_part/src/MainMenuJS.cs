/*
 * Main menu actions: Escape or Exit quits the application, and Play loads build scene 1.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class MainMenuJS : MonoBehaviour
{

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Exit();
        }
    }

    public virtual void Exit()
    {
        Application.Quit();
    }

    public virtual void Play()
    {
        SceneManager.LoadScene(1);
    }
}
