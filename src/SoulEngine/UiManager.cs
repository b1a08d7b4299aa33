using UnityEngine;

namespace SoulEngine
{
    public static class UiManager
    {
        /// <summary>
        /// The UI's size: 720 wide, and as high as the screen's aspect makes it.
        /// </summary>
        public static Vector2 FixedSize => new Vector2(720, 720f * Screen.height / Screen.width);
    }
}
