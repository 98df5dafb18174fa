// A plain stand-in for TextMeshPro: a UI text with its colour.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        [field: SerializeField]
        public string text { get; set; }

        [field: SerializeField]
        public Color color { get; set; } = Color.white;
    }
}
