/*
 * Walks the tree under BaseDirectory depth-first and raises OnFoundDirectory or OnFoundFile for
 * each entry whose name matches an include pattern. Callers fill Includes and Excludes and
 * subscribe to the events before calling DoWhere.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Enumeration;

namespace Shell.NET.Core.Engines
{
    /// <summary>
    /// Searches a directory tree for the files and directories whose names match one of the
    /// include patterns and none of the exclude patterns; an excluded directory is not searched.
    /// </summary>
    public class WhereEngine
    {
        public delegate void FoundDirectory(string name);
        public delegate void FoundFile(string name);

        public event FoundDirectory OnFoundDirectory;
        public event FoundFile OnFoundFile;

        public bool OptDirsOnly { get; set; }
        public bool OptFilesOnly { get; set; }
        public string BaseDirectory { get; set; } = Directory.GetCurrentDirectory();
        public List<string> Includes { get; } = new List<string>();
        public List<string> Excludes { get; } = new List<string>();

        public void DoWhere()
        {
            Search(BaseDirectory);
        }

        private void Search(string directory)
        {
            foreach (string path in Directory.EnumerateFileSystemEntries(directory))
            {
                string name = Path.GetFileName(path);
                // Exclusion is checked before recursion, so an excluded directory's contents are
                // never visited.
                if (Matches(Excludes, name))
                    continue;

                bool isDirectory = Directory.Exists(path);
                if (Matches(Includes, name))
                {
                    // With both OptFilesOnly and OptDirsOnly set, neither branch fires and nothing
                    // is reported.
                    if (isDirectory && !OptFilesOnly)
                        OnFoundDirectory?.Invoke(path);
                    else if (!isDirectory && !OptDirsOnly)
                        OnFoundFile?.Invoke(path);
                }
                // Descends whether or not the directory matched, so matches nested under
                // non-matching directories are still found.
                if (isDirectory)
                    Search(path);
            }
        }

        private static bool Matches(List<string> patterns, string name)
        {
            // An empty list never matches, so empty Includes reports nothing. Wildcards are * and
            // ?, compared ignoring case.
            return (patterns.Exists(p => FileSystemName.MatchesSimpleExpression(p, name)));
        }
    }
}
