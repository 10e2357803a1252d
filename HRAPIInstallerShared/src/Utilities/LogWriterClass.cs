namespace HR.API.Installer.Shared.Utilities
{
    /// <summary>
    /// Appends time-stamped lines to the installer's log in the logs folder beside it.
    /// </summary>
    public static class LogWriterClass
    {
        public static void LogWrite(string text)
        {
            string logFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");
            Directory.CreateDirectory(logFolder);
            File.AppendAllText(Path.Combine(logFolder, "updates.txt"),
                $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {text}{Environment.NewLine}");
        }
    }
}
