using UnityEngine;
using UnityEngine.UI;

namespace Utilities.UI
{
    /// <summary>
    /// A uGUI behaviour: its RectTransform, and the Images of the object and its children by object
    /// name.
    /// </summary>
    public class uMonobehaviour : MonoBehaviour
    {
        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        public ImageMap imageMap
        {
            get { return new ImageMap(GetComponentsInChildren<Image>(true)); }
        }
    }
}
