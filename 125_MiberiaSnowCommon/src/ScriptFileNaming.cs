using System;
using System.IO;

namespace Miberia.Snow.Common;

/// <summary>
/// Naming convention for generated script files.
/// A file is a script file if its name ends with <see cref="ScriptFileSuffix"/>
/// (case-insensitive).
/// </summary>
public static class ScriptFileNaming
{
  public const string ScriptFileSuffix = ".script.sql";

  public static bool IsScriptFile(string path)
  {
    if (string.IsNullOrEmpty(path)) return false;
    return path.EndsWith(ScriptFileSuffix, StringComparison.OrdinalIgnoreCase);
  }

  /// <summary>
  /// True for the directory itself, whose relative path is ".". False when the path climbs out
  /// through "..". False when the relative path is still rooted, which happens when the two paths
  /// do not share a root.
  /// </summary>
  public static bool IsUnderDirectory(string directory, string path)
  {
    var fullDirectory = Path.GetFullPath(directory);
    var fullPath = Path.GetFullPath(path);
    var relativePath = Path.GetRelativePath(fullDirectory, fullPath);
    if (relativePath == "..") return false;
    if (relativePath.StartsWith($"..{Path.DirectorySeparatorChar}", StringComparison.Ordinal)
        || relativePath.StartsWith($"..{Path.AltDirectorySeparatorChar}", StringComparison.Ordinal))
    {
      return false;
    }

    return !Path.IsPathRooted(relativePath);
  }
}
