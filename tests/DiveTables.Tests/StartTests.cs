/*
 * Runs the built program as a separate Mono process from a fresh folder containing a copy of every
 * file in the test output folder. The test starts it twice. The first run must create tables.sdf
 * with 15 tables, and the second must start on that same file; in both runs the output must not
 * mention Database. Each run has to stay alive for eight seconds and is then killed.
 */
using System;
using System.Diagnostics;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

namespace DiveTables.Tests
{
    public class StartTests
    {
        // Starts the program as a user does, from a folder of its own, and closes it after a while.
        private static string Start(string folder)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "DiveTables.exe") + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            // Mono keeps its emulated registry under this path, so registry values stay inside the
            // copied folder.
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = folder;
            using (Process process = Process.Start(info))
            {
                // Output is read asynchronously before waiting, so the child cannot block on a
                // full pipe while the test waits.
                System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
                // WaitForExit returns false when the process is still running after 8000 ms, which
                // is the expected outcome here.
                Assert.False(process.WaitForExit(8000), "the program ended by itself");
                process.Kill();
                return output.Result;
            }
        }

        [Fact]
        public void FirstStartCreatesDatabaseAndSecondReusesIt()
        {
            string folder = Path.Combine(Path.GetTempPath(), "divetables-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Copies everything next to the program assembly, including the executable, its
            // libraries and data files.
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(typeof(Selmerix.DiveTables.PocketPC.FormMain).Assembly.Location)))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));

            Assert.DoesNotContain("Database", Start(folder));
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(folder, "tables.sdf")))
            {
                conn.Open();
                SqliteCommand cmd = conn.CreateCommand();
                cmd.CommandText = "SELECT count(*) FROM sqlite_master WHERE type='table'";
                // sqlite_master lists the schema, so this counts the tables the first start
                // created.
                Assert.Equal(15L, cmd.ExecuteScalar());
            }

            // The folder and database from the first run are kept, so this start opens an existing
            // file.
            Assert.DoesNotContain("Database", Start(folder));
        }
    }
}
