// Stand-in for the Unity engine's UI Button: a click is onClick.Invoke(); interactable is kept.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        readonly ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return clicked; } }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public class ButtonClickedEvent : UnityEvent { }
    }
}
