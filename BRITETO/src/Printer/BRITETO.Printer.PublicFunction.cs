namespace BRITETO.Printer
{
    /// <summary>
    /// 公共函数
    /// </summary>
    public static class PublicFunction
    {
        /// <summary>
        /// 延时 (毫秒)
        /// </summary>
        public static void delay(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }
    }
}
