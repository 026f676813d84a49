/*
 * Handles menu buttons and resets time and frame rate for the menu. Awake sets timeScale to 1, so
 * a menu reached from a paused or slowed game runs normally.
 */
using UnityEngine;

public class BasicMenuFunction : MonoBehaviour
{
    public GameObject dontDestroyOnLoad;

    void Awake()
    {
        Time.timeScale = 1.0f;
    }

    void Start()
    {
        // The tag check stops another persistent object being spawned each time the menu loads, as
        // long as one tagged object already exists.
        if (GameObject.FindGameObjectWithTag("DontDestroyOnLoad") == null)
        {
            Instantiate(dontDestroyOnLoad); ;
        }
        Application.targetFrameRate = 60;
    }

    public void Twitter()
    {
        Application.OpenURL("http://links.example/twitter");
    }

    public void Facebook()
    {
        Application.OpenURL("http://links.example/facebook");
    }

    public void Rate()
    {
        Application.OpenURL("market://details?id=com.pribetix.arenashooter");
    }

    public void Support()
    {
        Application.OpenURL("http://links.example/support");
    }

    public void Website()
    {
        Application.OpenURL("http://links.example/website");
    }
}
