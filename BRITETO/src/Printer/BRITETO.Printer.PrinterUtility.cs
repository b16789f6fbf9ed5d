namespace BRITETO.Printer
{
    /// <summary>
    /// 打印机工具类
    /// </summary>
    public static class PrinterUtility
    {
        /// <summary>
        /// 根据型号创建打印机对象
        /// </summary>
        public static BasePrinter CreatePrinterObject(string modelName)
        {
            return new GeneralPrinter(modelName);
        }
    }

    /// <summary>
    /// 通用打印机: every model is driven by BasePrinter's own commands and the GlobalConst lists.
    /// </summary>
    public class GeneralPrinter : BasePrinter
    {
        public GeneralPrinter(string modelName)
            : base(modelName)
        {
        }
    }
}
