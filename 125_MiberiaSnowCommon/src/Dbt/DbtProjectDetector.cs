/*
 * Finds dbt project roots under an input directory by walking every file beneath it and keeping
 * the directories that hold a dbt_project.yml or dbt_project.yaml manifest, with names matched
 * case-insensitively. FindProjectRoots and HasAnyProject share that walk and return empty or false
 * when the root is null, empty or not a directory. An injectable IFileSystem replaces the real
 * file system when one is passed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;

namespace Miberia.Snow.Common.Dbt
{
	public static class DbtProjectDetector
	{
		public const string ProjectFileName = "dbt_project.yml";
		public const string ProjectFileNameYamlVariant = "dbt_project.yaml";

		private static readonly IFileSystem DefaultFileSystem = new FileSystem();

		public static IReadOnlyList<string> FindProjectRoots(string inputRoot, IFileSystem fileSystem = null)
		{
			var fs = fileSystem ?? DefaultFileSystem;
			if (string.IsNullOrEmpty(inputRoot) || !fs.Directory.Exists(inputRoot))
				return Array.Empty<string>();

			// A directory holding both spellings of the manifest gives a single root, because the
			// full paths are deduplicated case-insensitively. A null directory name falls back to
			// the input root.
			return EnumerateProjectManifests(inputRoot, fs)
				.Select(manifest => fs.Path.GetFullPath(fs.Path.GetDirectoryName(manifest) ?? inputRoot))
				.Distinct(StringComparer.OrdinalIgnoreCase)
				.ToList();
		}

		public static bool HasAnyProject(string inputRoot, IFileSystem fileSystem = null)
		{
			var fs = fileSystem ?? DefaultFileSystem;
			if (string.IsNullOrEmpty(inputRoot) || !fs.Directory.Exists(inputRoot)) return false;
			// EnumerateFiles is lazy, so Any stops at the first manifest instead of walking the
			// whole tree.
			return EnumerateProjectManifests(inputRoot, fs).Any();
		}

		private static IEnumerable<string> EnumerateProjectManifests(string inputRoot, IFileSystem fs)
		{
			return fs.Directory.EnumerateFiles(inputRoot, "*", SearchOption.AllDirectories)
				.Where(IsProjectManifest);
		}

		private static bool IsProjectManifest(string path)
		{
			var fileName = Path.GetFileName(path);
			return fileName.Equals(ProjectFileName, StringComparison.OrdinalIgnoreCase)
				|| fileName.Equals(ProjectFileNameYamlVariant, StringComparison.OrdinalIgnoreCase);
		}
	}
}
