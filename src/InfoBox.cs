/*
 * Shows short messages through one scene-wide instance, the last InfoBox to run Awake. Show sets
 * the text and plays the named animator state. Awake sets the text alpha from _tick, which is 0,
 * so the text starts transparent.
 */
using UnityEngine;
using TMPro;

public class InfoBox : MonoBehaviour
{
    [SerializeField]
    private float _fadeSpeed;

    [SerializeField]
    private float _stayDuration;

    [SerializeField]
    private TextMeshProUGUI _text;

    [SerializeField]
    private Animator _animator;

    [SerializeField]
    private string _animationName;

    private static InfoBox _instance;

    private float _tick;

    private void Awake()
    {
        _instance = this;
        _tick = 0f;
        SetTextAlpha();
    }

    public static void Show(string text)
    {
        _instance.StartFadingIn(text);
    }

    public void StartFadingIn(string text)
    {
        _text.text = text;
        _animator.Play(_animationName);
    }

    private void Update()
    {
    }

    private void SetTextAlpha()
    {
        var color = new Color(_text.color.r, _text.color.g, _text.color.b, Mathf.Clamp(_tick, 0, 1));
        _text.color = color;
    }
}
