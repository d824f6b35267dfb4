namespace EasyExcel
{
    /// <summary>
    /// 多语言
    /// </summary>
    public enum EELang
    {
        /// <summary>
        /// 英文
        /// </summary>
        [EnumLabel("English")]
        EN,
        /// <summary>
        /// 中文
        /// </summary>
        [EnumLabel("中文")]
        CN,
    }
}
