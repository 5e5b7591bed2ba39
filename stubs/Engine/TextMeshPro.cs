// Stand-in for the engine's text package (TMPro): holds the text it is given; it draws nothing.
namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text;
    }
}
