/*
 * Decides which directories and files the analyzer leaves out of a scan. A path is skipped when
 * any of its separator-delimited segments starts with a dot, is one of the listed package or
 * build-output folder names, or matches the converted-notebooks working folder pattern. The static
 * IsActive switch turns that path test off for every caller of HasDirectoryToIgnore. Separate
 * enumerators filter caller-supplied directory and file listings into sequences of full paths for
 * ignored, hidden or hidden-folder entries, using fixed name sets compared without regard to case.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Constants;
using System;
using System.IO;
using System.IO.Abstractions;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer
{
    public static class DirectoryToIgnore
    {
        const string Dot = ".";
        const string PipDirectory = "pip";
        const string DistDirectory = "dist";
        const string VenvDirectory = "venv";
        const string SitePackagesDirectory = "site-packages";
        const string WorkspaceInputFile = "input.wsp";
        const string DS_StoreFile = ".DS_Store";
        const string GradleFile = "build.gradle";
        const string SbtFile = "build.sbt";
        const string MavenFile = "pom.xml";
        const string StorageLockFile = "storage.lck";

        /// <summary>
        /// Shared process-wide. When false, HasDirectoryToIgnore reports no path as ignored, but
        /// the hidden-entry enumerators below still filter because they never read this flag.
        /// </summary>
        public static bool IsActive { get; set; } = true;

        /// <summary>
        /// Case-insensitive, so a folder named VENV or Site-Packages matches the same as the
        /// lowercase entry.
        /// </summary>
        private static readonly ISet<string> DirectoryToIgnoreList = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            PipDirectory,
            DistDirectory,
            VenvDirectory,
            SitePackagesDirectory,
        };

        private static readonly ISet<string> FilesToIgnoreList = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            WorkspaceInputFile,
            DS_StoreFile,
            GradleFile,
            SbtFile,
            MavenFile,
            StorageLockFile,
        };

        /// <summary>
        /// Lazily yields the FullName of each input directory whose path contains an ignored
        /// segment anywhere, not only in its last part. Nothing is evaluated until the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<string> GetDirectoriesToIgnore(IEnumerable<IDirectoryInfo> allDirectoriesInput)
        {
            foreach (var directory in allDirectoriesInput)
            {
                var fullName = directory.FullName;
                if (HasDirectoryToIgnore(fullName))
                {
                    yield return fullName;
                }
            }
        }

        /// <summary>
        /// Returns only the two fixed bare names, not full paths, so callers compare the result
        /// against file names.
        /// </summary>
        public static IEnumerable<string> GetFilesToIgnore()
        {
            yield return WorkspaceInputFile;
            yield return DS_StoreFile;
        }

        /// <summary>
        /// Yields the full paths of files whose name is in the ignore list or whose path crosses an
        /// ignored directory. It then always appends the bare workspace input file name at the end,
        /// even for an empty input.
        /// </summary>
        public static IEnumerable<string> GetFilesToIgnore(IEnumerable<IFileInfo> allFilesInput)
        {
            foreach (var directory in allFilesInput)
            {
                if (FilesToIgnoreList.Contains(directory.Name))
                {
                    yield return directory.FullName;
                }

                if (HasDirectoryToIgnore(directory.FullName))
                {
                    yield return directory.FullName;
                }
            }
            yield return WorkspaceInputFile;
        }

        public static IEnumerable<string> GetHiddenDirectories(IEnumerable<IDirectoryInfo> allDirectoriesInput)
        {
            foreach (var directory in allDirectoriesInput)
            {
                // A dot-prefixed name counts as hidden unless it is also an ignore-list folder
                // name. The test uses the directory's own name, not its path.
                if (!DirectoryToIgnoreList.Contains(directory.Name) && directory.Name.StartsWith(Dot))
                {
                    yield return directory.FullName;
                }
            }
        }

        public static IEnumerable<string> GetHiddenFiles(IEnumerable<IFileInfo> allFilesInput)
        {
            foreach (var file in allFilesInput)
            {
                if (!FilesToIgnoreList.Contains(file.Name) && file.Name.StartsWith(Dot))
                {
                    yield return file.FullName;
                }
            }
        }

        public static IEnumerable<string> GetFilesInHiddenDirectories(IEnumerable<IFileInfo> allFilesInput, IImmutableSet<string> hiddenfiles, IImmutableSet<string> hiddenDirectories)
        {
            foreach (var file in allFilesInput)
            {
                // Only the file's immediate parent is looked up. A file in a subfolder of a hidden
                // directory therefore matches only if that subfolder's full path is also in the
                // set. Both set lookups use whatever comparer the caller built the sets with.
                if (!hiddenfiles.Contains(file.Name) && !FilesToIgnoreList.Contains(file.Name) && hiddenDirectories.Contains(file.Directory.FullName))
                {
                    yield return file.FullName;
                }
            }
        }

        public static bool HasDirectoryToIgnore(string path)
        {
            if (!IsActive)
                return false;

            return PrivateHasDirectoryToIgnore(path);
        }

        private static bool PrivateHasDirectoryToIgnore(string path)
        {
            // Splits on the platform separator only. Example: C:\work\proj\venv\lib\a.py produces
            // the segment venv, which returns true at the first match. On Windows, a string
            // written with forward slashes stays one segment.
            foreach (var item in path.Split(System.IO.Path.DirectorySeparatorChar))
            {
                if (IsDirectoryToIgnore(item))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsDirectoryToIgnore(string directory)
        {
            // True for any segment with a leading dot. Because the last segment of a file path is
            // the file's name, this covers dot-prefixed file names such as .env as well as hidden
            // folders.
            var isHidden = directory.StartsWith(Dot);
            var isInIgnoreList = DirectoryToIgnoreList.Contains(directory);
            var isConvertedNotebooksWorkingFolderName =
                FolderNames.ConvertedNotebooksWorkingFolderName.Regex.IsMatch(directory);
            return isHidden || isInIgnoreList || isConvertedNotebooksWorkingFolderName;
        }
    }
}
