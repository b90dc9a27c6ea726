/*
 * Reads one `.dtsx` package from disk and records, keyed by normalized connection name, each file
 * connection manager and the child package file its connection string names. TryRead parses the
 * XML and keeps the managers that IsFileConnectionManager accepts. For each one, PackageFiles and
 * CollectFiles run DtsxPathRegex over ConnectionString attributes and ConnectionString property
 * expressions, splitting each match into a file key and its folder segments. SsisPackageNaming
 * builds the keys for both connection names and file names, so they compare consistently with keys
 * built elsewhere. Same-named managers that disagree become an unresolved entry instead of one
 * being picked.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Etl;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

/// <summary>Reads persisted file connection managers and the package files, with their folders, that each one names.</summary>
internal sealed class SsisFileConnectionReader(IFileSystemService fileSystem, SsisPackageNaming naming)
{
    /// <summary>
    /// The folders group takes zero or more segments, each ending in one or more slashes or
    /// backslashes. The file group is the last segment before `.dtsx` and may not contain a colon.
    /// The trailing \b rejects a longer extension, so `..\pkgs\Child.dtsx` yields folders
    /// `..\pkgs\` and file `Child`, while `Child.dtsxx` yields nothing.
    /// </summary>
    private static readonly Regex DtsxPathRegex = new(
        @"(?i)(?<folders>(?:[^""'<>|*?;\r\n\\/]*[\\/]+)*)(?<file>[^""'<>|*?:;\r\n\\/]+)" + Regex.Escape(SsisExecutePackageReferenceMap.DtsxExtension) + @"\b",
        RegexOptions.Compiled);
    private const string ConnectionStringProperty = "ConnectionString";
    private const string ConnectionManagerElement = "ConnectionManager";
    private const string ObjectNameAttribute = "ObjectName";
    private const string CreationNameAttribute = "CreationName";
    private const string FileConnectionType = "FILE";
    private const string PropertyExpressionElement = "PropertyExpression";

    /// <summary>
    /// Returns null on success and also when the file does not exist, in which case the dictionary
    /// is empty. Returns an error only for XML, IO or access failures. The out dictionary is
    /// assigned before any check, so callers always receive a non-null dictionary.
    /// </summary>
    public Error? TryRead(string dtsxPath, string packagePath, out IReadOnlyDictionary<string, SsisFileConnection> connections)
    {
        var current = new Dictionary<string, SsisFileConnection>(StringComparer.OrdinalIgnoreCase);
        connections = current;
        if (!fileSystem.FileExists(dtsxPath))
        {
            return null;
        }

        XDocument document;
        try
        {
            document = XDocument.Parse(fileSystem.ReadAllText(dtsxPath), LoadOptions.PreserveWhitespace);
        }
        catch (Exception exception) when (exception is XmlException or IOException or UnauthorizedAccessException)
        {
            return Result.CreateError("CVT0046", ("PackagePath", packagePath), ("Error", exception.Message));
        }

        foreach (var manager in document.Descendants().Where(IsFileConnectionManager))
        {
            var objectName = AttributeValue(manager, ObjectNameAttribute) ?? string.Empty;
            // A name with no word characters normalizes to an empty key, and its manager is
            // skipped.
            var key = naming.Key(objectName);
            if (key.Length == 0)
            {
                continue;
            }

            var files = PackageFiles(manager);
            // Distinct file keys decide the case. Zero gives an entry that allows a package-name
            // fallback, exactly one gives a resolved package, and two or more give an unresolved
            // entry. Folders are kept from every match, so a file named twice can contribute
            // repeated folder lists.
            var childKeys = files.Select(file => file.File).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            var fileReference = childKeys.Count switch
            {
                0 => SsisFileConnection.WithoutPackageFile(objectName),
                1 => SsisFileConnection.ForPackage(objectName, childKeys[0], files.Select(file => file.Folders).ToList()),
                _ => SsisFileConnection.Unresolved(objectName, "the file connection names more than one package file"),
            };

            if (current.TryGetValue(key, out var existingConnection))
            {
                // An entry that is already unresolved and does not allow fallback stays as it is,
                // so the first real conflict is kept for that name.
                if (existingConnection.UnresolvedReason is { } && !existingConnection.AllowsPackageNameFallback)
                {
                    continue;
                }
                // Folder lists are compared as case-insensitive sets of `/`-joined paths, so their
                // order and repeats do not count. A no-file entry (null ChildKey) followed by a
                // manager naming a file becomes unresolved. Two no-file entries match, and the
                // later one replaces the earlier.
                if (!string.Equals(existingConnection.ChildKey, fileReference.ChildKey, StringComparison.OrdinalIgnoreCase) ||
                    !existingConnection.ChildFolders.Select(folders => string.Join("/", folders)).ToHashSet(StringComparer.OrdinalIgnoreCase)
                        .SetEquals(fileReference.ChildFolders.Select(folders => string.Join("/", folders))))
                {
                    current[key] = SsisFileConnection.Unresolved(
                        objectName,
                        "more than one file connection uses this name for different packages");
                    continue;
                }
            }

            current[key] = fileReference;
        }

        return null;
    }

    /// <summary>
    /// Requires a ConnectionManager element, matched case-sensitively, with a non-blank ObjectName.
    /// It must then either have CreationName FILE, matched case-insensitively, or name at least one
    /// `.dtsx` file, so a manager of another type can still qualify.
    /// </summary>
    private bool IsFileConnectionManager(XElement element)
    {
        if (!element.Name.LocalName.Equals(ConnectionManagerElement, StringComparison.Ordinal) ||
            string.IsNullOrWhiteSpace(AttributeValue(element, ObjectNameAttribute)))
        {
            return false;
        }

        return string.Equals(AttributeValue(element, CreationNameAttribute), FileConnectionType, StringComparison.OrdinalIgnoreCase) ||
               PackageFiles(element).Count > 0;
    }

    /// <summary>
    /// Searches the element and all its descendants. Here the PropertyExpression Name must equal
    /// ConnectionString exactly, including case. If the same path appears in both places, it is
    /// collected twice, and TryRead's Distinct merges the repeat.
    /// </summary>
    private List<(string File, IReadOnlyList<string> Folders)> PackageFiles(XElement element)
    {
        var result = new List<(string File, IReadOnlyList<string> Folders)>();
        foreach (var descendant in element.DescendantsAndSelf())
        {
            foreach (var attribute in descendant.Attributes().Where(attribute => attribute.Name.LocalName.Equals(ConnectionStringProperty, StringComparison.Ordinal)))
            {
                CollectFiles(attribute.Value, result);
            }

            if (descendant.Name.LocalName.Equals(PropertyExpressionElement, StringComparison.Ordinal) &&
                string.Equals(AttributeValue(descendant, "Name"), ConnectionStringProperty, StringComparison.Ordinal))
            {
                CollectFiles(descendant.Value, result);
            }
        }

        return result;
    }

    private void CollectFiles(string value, List<(string File, IReadOnlyList<string> Folders)> files)
    {
        foreach (Match match in DtsxPathRegex.Matches(value))
        {
            var key = naming.Key(match.Groups["file"].Value.Trim());
            if (key.Length == 0)
            {
                continue;
            }

            // Folder segments are trimmed, and empty ones are dropped, so `..\\pkgs//` gives `..`
            // and `pkgs`.
            var folders = match.Groups["folders"].Value.Split(['\\', '/'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
            files.Add((key, folders));
        }
    }

    /// <summary>
    /// Matches on local name only, so a namespaced attribute counts. Returns the first match, or
    /// null.
    /// </summary>
    private static string? AttributeValue(XElement element, string localName)
    {
        return element.Attributes().FirstOrDefault(attribute => attribute.Name.LocalName.Equals(localName, StringComparison.Ordinal))?.Value;
    }
}

/// <summary>A persisted file connection with the child package it names, or <see cref="UnresolvedReason"/> when it names none or several.</summary>
internal sealed class SsisFileConnection
{
    private SsisFileConnection(string name, string? childKey, IReadOnlyList<IReadOnlyList<string>> childFolders, string? unresolvedReason, bool allowsPackageNameFallback = false)
    {
        Name = name;
        ChildKey = childKey;
        ChildFolders = childFolders;
        UnresolvedReason = unresolvedReason;
        AllowsPackageNameFallback = allowsPackageNameFallback;
    }

    public string Name { get; }
    public string? ChildKey { get; }
    public IReadOnlyList<IReadOnlyList<string>> ChildFolders { get; }
    public string? UnresolvedReason { get; }
    public bool AllowsPackageNameFallback { get; }

    public static SsisFileConnection ForPackage(string name, string childKey, IReadOnlyList<IReadOnlyList<string>> childFolders)
    {
        return new SsisFileConnection(name, childKey, childFolders, null);
    }

    public static SsisFileConnection Unresolved(string name, string reason)
    {
        return new SsisFileConnection(name, null, Array.Empty<IReadOnlyList<string>>(), reason);
    }

    public static SsisFileConnection WithoutPackageFile(string name)
    {
        // This is the only factory that sets AllowsPackageNameFallback. TryRead relies on it to
        // let a later same-named manager be compared instead of ignored.
        return new SsisFileConnection(name, null, Array.Empty<IReadOnlyList<string>>(), "the file connection does not name a package file", true);
    }
}
