using System;
using System.Diagnostics;
using System.IO;

namespace Tests.Support
{
    /// <summary>
    /// A temporary SQLite database made from src/App_Data/schema.sql (plus tests/data.sql for the site), in a folder that
    /// becomes the DataDirectory of this test process.
    /// </summary>
    public static class Database
    {
        public static readonly string Root = FindRoot();

        public static string Create(string folder, bool withData = true)
        {
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "site.db");
            if (File.Exists(file)) File.Delete(file);
            Sqlite(file, Path.Combine(Root, "src", "App_Data", "schema.sql"));
            if (withData) Sqlite(file, Path.Combine(Root, "tests", "data.sql"));
            return file;
        }

        /// <summary>
        /// A fresh database, schema only, as the DataDirectory of the contexts made in this process.
        /// </summary>
        public static void UseFresh()
        {
            string folder = Path.Combine(Path.GetTempPath(), "brararlor-tests-" + Guid.NewGuid().ToString("N"));
            Create(folder, false);
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
        }

        private static void Sqlite(string file, string script)
        {
            var info = new ProcessStartInfo("sqlite3", "\"" + file + "\"") { RedirectStandardInput = true, UseShellExecute = false };
            using (var process = Process.Start(info))
            {
                process.StandardInput.Write(File.ReadAllText(script));
                process.StandardInput.Close();
                process.WaitForExit();
                if (process.ExitCode != 0) throw new InvalidOperationException("sqlite3 failed on " + script);
            }
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "start.sh"))) dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return dir;
        }
    }
}
