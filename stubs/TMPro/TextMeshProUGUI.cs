// Stand-in for TextMesh Pro's UI label (TMPro.TextMeshProUGUI): draws nothing; keeps its text and color.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        [SerializeField] string m_text = "";
        [SerializeField] Color m_Color = Color.white;

        public string text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }
}
