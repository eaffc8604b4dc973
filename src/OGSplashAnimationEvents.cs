/*
 * Runs a splash animation while the next scene loads in the background with its activation held
 * back. Init keeps the splash object across scene loads, adds one shared AudioSource and, after
 * one second, sets the animator's "animation" integer to 1. LoadScene must run before
 * ActivateScene, which pauses the animator, lets the scene activate and resumes the animator once
 * loading reports done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class OGSplashAnimationEvents : MonoBehaviour
{
    public GameObject OGSplash;
    public AudioClip SFX_click;
    public AudioClip SFX_explosion;

    AudioSource audioSource;
    Animator animator;
    AsyncOperation async;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        Application.targetFrameRate = 60;

        // Define Audio Source Component
        audioSource = this.gameObject.AddComponent<AudioSource>();

        // Not Destroy ZenneRo Splash gameObject
        DontDestroyOnLoad(OGSplash);

        // Get animator component
        animator = GetComponent<Animator>();

        StartCoroutine(WaitSeconds(1f));
    }

    /// <summary>
    /// Both sounds share one AudioSource, so playing one replaces the other, and either Stop method
    /// silences whichever is playing.
    /// </summary>
    public void PlayClickSFX()
    {
        audioSource.clip = SFX_click;
        audioSource.Play();
    }

    public void StopClickSFX()
    {
        audioSource.Stop();
    }

    public void PlayExplosionSFX()
    {
        audioSource.clip = SFX_explosion;
        audioSource.Play();
    }

    public void StopExplosionSFX()
    {
        audioSource.Stop();
    }

    public void LoadScene(int level)
    {
        StartCoroutine(LoadSceneAsync(level));
    }

    public void SetDisable()
    {
        OGSplash.SetActive(false);
        Destroy(OGSplash);
    }

    public void ActivateScene()
    {
        // Wait for async operation finish
        animator.speed = 0;
        // While this is false the load cannot finish, so isDone would stay false and the animator
        // would stay paused.
        async.allowSceneActivation = true;
        StartCoroutine("WaitingLoading");
    }

    IEnumerator WaitingLoading()
    {
        while (true)
        {
            if (async.isDone)
            {
                animator.speed = 1;
                break;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator WaitSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        animator.SetInteger("animation", 1);
    }

    IEnumerator LoadSceneAsync(int level)
    {
        async = SceneManager.LoadSceneAsync(level);
        async.allowSceneActivation = false;

        yield return async;
    }
}
