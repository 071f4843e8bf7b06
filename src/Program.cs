/*
 * Deletes every file whose full path contains a "\Packages\" or "\packages\" folder segment,
 * searching the working directory and all its subdirectories. DirSearch first gathers the
 * directory list depth-first, then DeletePackageFiles walks that list and deletes matching files
 * one at a time, printing and skipping per-file failures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DeletePackages
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            try
            {
                Console.WriteLine(
                    "provide a file 'source.txt' containing something csv like 'path/to/source,path/to/destination,replaceText,WithText'  ");
                DeletePackageFiles();

                Console.WriteLine("Finished!!!");
                Console.WriteLine("Finished!!!");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                Console.WriteLine("Error!!!");
                Console.WriteLine(ex);
                // Only the error path waits for a key.
                Console.ReadKey();
            }
        }

        private static void DeletePackageFiles()
        {
            var dir = Directory.GetCurrentDirectory();
            // Matching is case-sensitive with backslash separators, so "\PACKAGES\" is not
            // matched.
            var packageDirs = new List<string> {@"\Packages\", @"\packages\"};
            foreach (var d in DirSearch(dir))
            {
                Console.WriteLine("Starting In DIRECTORY " + d + " ... ");
                foreach (var f in Directory.GetFiles(d))
                {
                    // The test is on the full path, so nested files match too:
                    // "C:\repo\packages\Foo\lib\a.dll" contains "\packages\".
                    if (packageDirs.Any(packageDir => f.Contains(packageDir)))
                        try
                        {
                            Console.WriteLine("Deleting " + f + " ... ");
                            File.Delete(f);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                        }
                }
            }
        }

        private static List<string> DirSearch(string dir, List<string> existingDir = null)
        {
            // Only the top-level call seeds the list with the root itself; recursive calls share
            // and extend the same list.
            existingDir = existingDir ?? new List<string> { dir };
            try
            {
                foreach (var s in Directory.GetDirectories(dir))
                {
                    existingDir.Add(s);
                    existingDir = DirSearch(s, existingDir);
                }
            }
            catch (Exception ex)
            {
                // A failed listing (for example, access denied) keeps what was gathered, and the
                // caller continues with the next sibling.
                Console.WriteLine(ex);
            }
            return existingDir;
        }
    }
}
