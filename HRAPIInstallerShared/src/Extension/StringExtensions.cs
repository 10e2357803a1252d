/*
 * String helpers for the installer: encryption and decryption passed to CryptoManager, a check
 * that a string holds only ASCII digits, and running a command through cmd.exe to capture what it
 * prints.
 */
using EpsilonHR.API.Security;
using System.Diagnostics;

namespace HR.API.Installer.Shared.Extension
{
    public static class StringExtensions
    {
        public static string Encrypt(this string input)
        {
            // A null input yields an empty string and never reaches CryptoManager.
            if (input != null) return CryptoManager.Encrypt(input);
            else return string.Empty;
        }

        public static string Decrypt(this string input)
        {
            if (input != null) return CryptoManager.Decrypt(input);
            else return string.Empty;
        }
        public static bool IsDigitsOnly(this string str)
        {
            foreach (char c in str)
            {
                // Only '0' to '9' pass, so signs and spaces fail; an empty string returns true
                // because the loop never runs.
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }

        public static string? ExecuteWindowsCommand(string cmd)
        {
            using Process process = new Process();
            // /C makes cmd run the command and then exit, so the output stream closes.
            // UseShellExecute must be false for the output to be redirected.
            ProcessStartInfo startInfo = new ProcessStartInfo()
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = "cmd.exe",
                Arguments = "/C " + cmd,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };

            process.StartInfo = startInfo;
            process.Start();

            // Blocks until the output stream closes. Standard error is not redirected, so error
            // text is not in the result.
            return process.StandardOutput.ReadToEnd();
        }


    }
}
