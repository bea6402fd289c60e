using System.Collections.Generic;
using UnityEngine.UI;

namespace Utilities.UI
{
    /// <summary>
    /// Images by object name; a name that is not there gives null.
    /// </summary>
    public class ImageMap
    {
        Dictionary<string, Image> images = new Dictionary<string, Image>();

        public ImageMap(Image[] list)
        {
            foreach (Image image in list)
            {
                images[image.name] = image;
            }
        }

        public Image this[string name]
        {
            get
            {
                Image image;
                images.TryGetValue(name, out image);
                return image;
            }
        }
    }
}
