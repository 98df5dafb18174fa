/*
 * Eases a renderer's highlight shader value toward a target each frame, or sets it at once,
 * through a per-renderer property block.
 */
using UnityEngine;

public class Highlighter : MonoBehaviour
{
    private static readonly int HighlightStrengthID = Shader.PropertyToID("_HighlightStrength");

    [SerializeField] private float _fadeSpeed = 2.0f;

    private float _targetStrength;
    private float _strength;
    private Renderer _renderer;

    private void Awake()
    {
        _renderer = GetComponent<Renderer>();
    }

    private void Update()
    {
        // With speed 2, a fade from 0 to 1 takes half a second and stops exactly at the target.
        _strength = Mathf.MoveTowards(_strength, _targetStrength, _fadeSpeed * Time.deltaTime);

        ApplyHighlight();
    }

    public void FadeHighlight(float strength)
    {
        _targetStrength = strength;
    }

    public void SetHighlight(float strength)
    {
        _strength = strength;
        // Matching the target keeps Update from fading back.
        _targetStrength = strength;

        ApplyHighlight();
    }

    public void ApplyHighlight()
    {
        var block = new MaterialPropertyBlock();
        // Reading first keeps other values already in the block.
        _renderer.GetPropertyBlock(block);
        block.SetFloat(HighlightStrengthID, _strength);
        _renderer.SetPropertyBlock(block);
    }
}
