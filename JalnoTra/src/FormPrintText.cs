namespace JalnoTra
{
    /// <summary>
    /// The Complex Test window under the name FormFunctionTest uses when
    /// Program.isBRITETOPrinterTest is set.
    /// </summary>
    public class FormPrintText : FormPrintText2
    {
        public FormPrintText(bool isUS) : base(isUS)
        {
        }
    }
}
