namespace SoulEngine
{
    /// <summary>
    /// 语言类型（英文、中文）
    /// </summary>
    public enum LanguageType
    {
        /// <summary>
        /// The values 0 and 1 are what code compares against; changing them changes which texts are
        /// chosen.
        /// </summary>
        Chinese = 0,
        English = 1
    }
}
