using UnityEngine;

namespace Unity.Lang
{
    public static class Utils
    {
        /// <summary>
        /// Opens the link it is given; MainMenuManager and CanvasManager pass it store pages.
        /// </summary>
        public static void OpenURL(string url)
        {
            Application.OpenURL(url);
        }
    }
}
