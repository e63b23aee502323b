/*
 * Finds CorelDRW.exe by scanning the folders where programs install: %ProgramFiles%,
 * %ProgramFiles(x86)% and the Program Files folders of every fixed drive, a few levels deep, one
 * folder per thread. GetCdrPathList scans once and keeps the result; FindCorelDRAWPathsParallel
 * always scans anew. Folders that cannot be read are skipped.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace CdrCloudPlugin
{
    public class CorelDRAWFinder
    {
        /// <summary>
        /// Program Files\Corel\Suite\Programs64\CorelDRW.exe lies three levels below the root.
        /// </summary>
        private const int MaxDepth = 4;

        private readonly object syncRoot = new object();
        private HashSet<string> cdrPathList;

        public List<string> FoundPaths { get; private set; } = new List<string>();

        public HashSet<string> GetCdrPathList()
        {
            lock (syncRoot)
            {
                if (cdrPathList == null)
                {
                    FoundPaths = FindCorelDRAWPathsParallel().FoundPaths;
                    cdrPathList = new HashSet<string>(FoundPaths);
                }
                return cdrPathList;
            }
        }

        public static CorelDRAWFinder FindCorelDRAWPathsParallel()
        {
            ConcurrentBag<string> found = new ConcurrentBag<string>();
            Parallel.ForEach(GetSearchRoots(), root => Scan(new DirectoryInfo(root), 0, found));
            CorelDRAWFinder finder = new CorelDRAWFinder();
            finder.FoundPaths = found.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            return finder;
        }

        private static IEnumerable<string> GetSearchRoots()
        {
            List<string> roots = new List<string>
            {
                Environment.GetEnvironmentVariable("ProgramFiles"),
                Environment.GetEnvironmentVariable("ProgramFiles(x86)"),
                Environment.GetEnvironmentVariable("ProgramW6432")
            };
            foreach (DriveInfo drive in DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Fixed && d.IsReady))
            {
                roots.Add(Path.Combine(drive.RootDirectory.FullName, "Program Files"));
                roots.Add(Path.Combine(drive.RootDirectory.FullName, "Program Files (x86)"));
            }
            return roots.Where(root => !string.IsNullOrEmpty(root) && Directory.Exists(root)).Distinct(StringComparer.OrdinalIgnoreCase);
        }

        private static void Scan(DirectoryInfo folder, int depth, ConcurrentBag<string> found)
        {
            try
            {
                foreach (FileInfo exe in folder.GetFiles("CorelDRW.exe"))
                {
                    found.Add(exe.FullName);
                }
                if (depth < MaxDepth)
                {
                    foreach (DirectoryInfo child in folder.GetDirectories())
                    {
                        Scan(child, depth + 1, found);
                    }
                }
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException)
            {
            }
        }
    }
}
