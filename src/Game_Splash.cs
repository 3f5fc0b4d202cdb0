/*
 * Splash screen that waits three seconds, starts the ScreenFader fade, and checks every frame
 * until the fade reports done before loading the scene at build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Game_Splash : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        StartCoroutine(go());
	}

    IEnumerator go()
    {
        yield return new WaitForSeconds(3f);

        ScreenFader Sf = FindObjectOfType<ScreenFader>();
        Sf.StartFadeIn();
        while (!Sf.FadingInDone)
            yield return null;

        SceneManager.LoadScene(1);

    }
}
