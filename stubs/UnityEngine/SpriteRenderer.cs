// Stand-in for the Unity engine's SpriteRenderer: draws nothing; keeps its sorting order.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        [SerializeField] int m_SortingOrder;

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }
}
