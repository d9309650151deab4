namespace NormeTo.Console
{
    /// <summary>
    /// Starts NormeTo on this machine: the data folder is the setting NORMETO_DATA (default: .normeto in the user's
    /// home); screens are written to the output, typed lines are read from the input (see ConsoleLoop.Help).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var start = new ConsoleStart(ConsoleStart.DataFolderSetting(), System.Console.Out, System.Console.Error);
            start.Print("NormeTo on this machine; data folder " + start.DataFolder + " (type help)");
            var launch = start.Launch();
            new ConsoleLoop(start, System.Console.In, System.Console.IsInputRedirected).Run(launch);
            return 0;
        }
    }
}
