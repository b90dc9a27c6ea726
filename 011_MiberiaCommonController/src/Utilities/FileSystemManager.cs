using System.IO;

namespace Miberia.Common.Controller.Utilities;

/// <summary>Folder copies and listings used by the controller.</summary>
public static class FileSystemManager
{
    /// <summary>
    /// Copies every file and subfolder of <paramref name="source"/> into
    /// <paramref name="target"/>, creating folders as needed. An existing file is replaced only
    /// when <paramref name="overwrite"/> is true; otherwise copying it throws.
    /// </summary>
    public static void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target, bool overwrite = false)
    {
        Directory.CreateDirectory(target.FullName);
        foreach (var directory in source.GetDirectories())
        {
            CopyFilesRecursively(directory, new DirectoryInfo(Path.Combine(target.FullName, directory.Name)), overwrite);
        }

        foreach (var file in source.GetFiles())
        {
            file.CopyTo(Path.Combine(target.FullName, file.Name), overwrite);
        }
    }

    /// <summary>
    /// Full paths of the files under <paramref name="folderPath"/> (all levels), sorted; only those
    /// with one of <paramref name="supportedExtensions"/> (".sql" or "sql", any case) when any are
    /// given. A missing folder has no content.
    /// </summary>
    public static string[] GetFolderContent(string folderPath, IEnumerable<string>? supportedExtensions = null)
    {
        if (string.IsNullOrWhiteSpace(folderPath) || !Directory.Exists(folderPath))
        {
            return Array.Empty<string>();
        }

        var extensions = NormalizeExtensions(supportedExtensions);
        var options = new EnumerationOptions { RecurseSubdirectories = true, IgnoreInaccessible = true };
        return Directory.EnumerateFiles(folderPath, "*", options)
            .Where(file => extensions.Count == 0 || extensions.Contains(Path.GetExtension(file)))
            .OrderBy(file => file, StringComparer.Ordinal)
            .ToArray();
    }

    internal static HashSet<string> NormalizeExtensions(IEnumerable<string>? extensions)
    {
        var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var extension in extensions ?? Enumerable.Empty<string>())
        {
            if (string.IsNullOrWhiteSpace(extension))
            {
                continue;
            }

            var trimmed = extension.Trim().TrimStart('*');
            set.Add(trimmed.StartsWith('.') ? trimmed : "." + trimmed);
        }

        return set;
    }
}
