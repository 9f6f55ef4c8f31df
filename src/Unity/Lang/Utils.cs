using UnityEngine;

namespace Unity.Lang
{
    public static class Utils
    {
        /// <summary>
        /// Opens the link it is given; MainMenuManager and CanvasManager pass it store pages.
        /// </summary>
        public static void isC4NOP(string url)
        {
            Application.OpenURL(url);
        }
    }
}
