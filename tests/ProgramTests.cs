/*
 * Runs the built DeletePackages program as a child process inside a fresh temp folder tree, then
 * checks which files it removed and what it printed.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace DeletePackages.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void DeletesFilesUnderPackagesFoldersOnly()
        {
            var root = Directory.CreateTempSubdirectory().FullName;
            // Creates the folder under root and writes a small file into it; an empty folder puts
            // the file directly in root.
            string Make(string folder)
            {
                var dir = Path.Combine(root, folder);
                Directory.CreateDirectory(dir);
                var file = Path.Combine(dir, "a.txt");
                File.WriteAllText(file, "x");
                return file;
            }
            var lower = Make(@"sln\packages\lib");
            var upper = Make(@"sln\Packages\lib");
            var caps = Make(@"sln\PACKAGES\lib");
            var loose = Make("");

            var start = new ProcessStartInfo("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "DeletePackages.dll") })
            {
                WorkingDirectory = root,
                RedirectStandardOutput = true
            };
            using var process = Process.Start(start);
            // Reading all output before WaitForExit keeps a full redirected pipe from blocking the
            // child.
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            Assert.False(File.Exists(lower));
            Assert.False(File.Exists(upper));
            // Only the lower and title case packages folders are expected to be cleared.
            Assert.True(File.Exists(caps));
            Assert.True(File.Exists(loose));
            // The files are deleted, but their lib folder remains.
            Assert.True(Directory.Exists(Path.GetDirectoryName(lower)));
            Assert.Contains("Starting In DIRECTORY " + root + " ... ", output);
            Assert.Contains("Finished!!!", output);
            // This cleanup runs only when every assertion above passes.
            Directory.Delete(root, true);
        }
    }
}
