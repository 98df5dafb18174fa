/*
 * Overlay that is hidden in Awake and shown by Show. Escape closes it while it is visible, and
 * Close raises Closed before hiding, so listeners run while it is still active.
 */
using System;
using UnityEngine;

public class PatriciaJumpscare : MonoBehaviour
{
    [SerializeField]
    GameObject _root;

    public event Action Closed;

    void Awake()
    {
        _root.SetActive(false);
    }

    public void Show()
    {
        _root.SetActive(true);
    }

    public void Close()
    {
        Closed?.Invoke();
        _root.SetActive(false);
    }

    void Update()
    {
        if (_root.activeSelf&& Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
        }
    }
}
