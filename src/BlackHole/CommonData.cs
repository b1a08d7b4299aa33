namespace BlackHole
{
    public static class CommonData
    {
        /// <summary>
        /// The scene being loaded.
        /// </summary>
        public static string SceneName;
        /// <summary>
        /// The map the menu's map scroll rests on.
        /// </summary>
        public static int CurMapId;
    }
}
