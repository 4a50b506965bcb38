namespace ElvoNex.Resourcen
{
    /// <summary>
    /// The texts of the program for code that has no resource manager handed in.
    /// </summary>
    public static class StaticsResourcen
    {
        public static IWinWaResourcenManager Resourcen { get; } = new WinWaResourcenManager();
    }
}
