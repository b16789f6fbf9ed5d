namespace JalnoTra
{
    /// <summary>
    /// Stand-in for the role switch of Program (start issue), which FormPrinterTest reads, so the
    /// Printer Test window builds before Program.cs comes into the build. Delete this file when
    /// src/Program.cs leaves the &lt;Compile Remove&gt; list.
    /// </summary>
    public static class Program
    {
        public static string ProgramType = "";
    }
}
