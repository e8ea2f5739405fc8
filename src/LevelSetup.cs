/*
 * Starts a level: without doLoad it plays the area theme at once; with doLoad a timed coroutine
 * disables the player controller, removes the stopper, triggers the zoom animation with audio,
 * starts the theme, finishes the zoom, then hides the load canvas and gives control back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSetup : MonoBehaviour
{
    public GameObject loadCanvas;
    public GameObject stopper;
    public Animator zoomAnim;
    public string areaTheme;

    public bool doLoad;

    private void Start()
    {
        if (doLoad)
        {
            StartCoroutine(load());
        }
        else
        {
            // The theme name comes from areaTheme and goes to the AudioManager on the object
            // tagged AudioM.
            GameObject.FindGameObjectWithTag("AudioM").GetComponent<AudioManager>().Play(areaTheme);
        }
    }

    public IEnumerator load()
    {
        yield return new WaitForSeconds(0.01f);
        // The player controller is looked up here and again at the end rather than cached.
        FindAnyObjectByType<PlayerController>().enabled = false;
        yield return new WaitForSeconds(1f);
        stopper.SetActive(false);
        gameObject.PlayAudio("zoom out");
        zoomAnim.SetTrigger("start");
        yield return new WaitForSeconds(0.2f);
        GameObject.FindGameObjectWithTag("AudioM").GetComponent<AudioManager>().Play(areaTheme);
        yield return new WaitForSeconds(1f);
        zoomAnim.SetTrigger("finish");
        yield return new WaitForSeconds(0.5f);
        loadCanvas.SetActive(false);
        FindAnyObjectByType<PlayerController>().enabled = true;
    }
}
