// Stand-in for TextMeshPro's UI text (TMPro.TextMeshProUGUI): a Graphic that keeps its text; color comes from Graphic.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text;
    }
}
