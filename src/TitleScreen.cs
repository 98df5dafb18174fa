/*
 * Title screen. PlayStartAnimation plays the intro animation, hides the listed objects and loads
 * the game scene three seconds later, while StartGame loads it at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScreen : MonoBehaviour
{
    [SerializeField]
    string _sceneName = "main";

    [SerializeField]
    Animator _animator;

    [SerializeField]
    string _introAnimationName;

    [SerializeField]
    GameObject[] _objects;

    public void PlayStartAnimation()
    {
        _animator.Play(_introAnimationName);
        StartCoroutine(StartGameDelay());

        foreach (var obj in _objects)
        {
            obj.SetActive(false);
        }
    }

    public void StartGame()
    {
        SceneManager.LoadScene(_sceneName);
    }

    IEnumerator StartGameDelay()
    {
        // WaitForSeconds counts scaled time, so the load waits on Time.timeScale; the coroutine
        // also stops if this object is disabled.
        yield return new WaitForSeconds(3);
        StartGame();
    }
}
