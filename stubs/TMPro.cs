// Stand-in for TextMesh Pro (no Unity on this machine): the text component's settings as data.
// Nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions { Left, Center }

    public class TMP_FontAsset : Object { }

    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public bool isOrthographic;
        public TextAlignmentOptions alignment;
        public bool enableWordWrapping = true;
        public TMP_FontAsset font;
        public Material fontSharedMaterial;
        public int sortingOrder;
        public int sortingLayerID;
        public float fontSize = 36;
        public Color color = Color.white;
    }
}
