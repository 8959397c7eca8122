/*
 * Caches the layout group on its own GameObject in Awake and returns it; the getter yields null
 * before Awake or when none is attached.
 */
namespace Game.UI
{
    using UnityEngine;
    using UnityEngine.UI;
    
    public sealed class MenuItems : MonoBehaviour
    {
        private HorizontalOrVerticalLayoutGroup _layoutGroup;

        private void Awake()
        {
            _layoutGroup = GetComponent<HorizontalOrVerticalLayoutGroup>();
        }

        public HorizontalOrVerticalLayoutGroup GetLayoutGroup()
        {
            return _layoutGroup;
        }
    }
}
