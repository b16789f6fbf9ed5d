namespace JalnoTra
{
    /// <summary>
    /// Stand-in until the start issue brings Program with Main: only the role switch that
    /// FormAdvancedSettings compares.
    /// </summary>
    public static class Program
    {
        public static string ProgramType;
    }
}
