/*
 * Serialized holder for the prompt text a brother sees near an interactable.
 */
using System;
using UnityEngine;

[Serializable]
public class InteractionInfo
{
    [SerializeField]
    private string _text;

    public string Text => _text;
}
