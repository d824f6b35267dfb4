namespace EasyExcel
{
    /// <summary>
    /// 常量类
    /// </summary>
    public static class EEConstant
    {
        /// <summary>
        /// 版本号
        /// </summary>
        public const string Version = "4.0";
    }
}
