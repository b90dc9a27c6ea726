#nullable enable

using System.Xml;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// Classifies ETL artifacts by extension, build-output layout, and XML root
/// shape.
/// </summary>
public sealed class EtlFileClassifier : IEtlFileClassifier
{
    /// <summary>
    /// Directory names matched case-insensitively, so "Bin" and "OBJ" count as build output too.
    /// </summary>
    private static readonly IReadOnlySet<string> BuildOutputDirectories =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "bin", "obj" };

    /// <summary>The case-insensitive extension set admitted as ETL input.</summary>
    private static readonly IReadOnlySet<string> DefaultEtlExtensions =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) { ".dtsx", ".params", ".conmgr", ".xml", ".dsx" };

    /// <summary>The accepted <c>dtsx</c> namespace URIs.</summary>
    private static readonly IReadOnlySet<string> SsisNamespaceUris =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "www.microsoft.com/SqlServer/Dts",
            "http://www.microsoft.com/SqlServer/Dts",
            "https://www.microsoft.com/SqlServer/Dts"
        };

    /// <summary>The accepted <c>params</c> namespace URIs.</summary>
    private static readonly IReadOnlySet<string> ParamsNamespaceUris =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "www.microsoft.com/SqlServer/SSIS",
            "http://www.microsoft.com/SqlServer/SSIS",
            "https://www.microsoft.com/SqlServer/SSIS"
        };

    /// <summary>
    /// The XXE-defended reader settings shared by every validation pass. DTD
    /// processing stays disabled outright (which also blocks entity expansion)
    /// and no external resolver is configured.
    /// </summary>
    private static readonly XmlReaderSettings ReaderSettings = new XmlReaderSettings
    {
        DtdProcessing = DtdProcessing.Prohibit,
        IgnoreWhitespace = true,
        IgnoreComments = true,
        IgnoreProcessingInstructions = true,
        CloseInput = true,
    };

    /// <summary>
    /// Same defense as <see cref="ReaderSettings"/> but tolerant of PowerCenter
    /// DTD prologs: the DOCTYPE is skipped rather than rejected. No resolver is
    /// supplied, so external DTDs remain blocked.
    /// </summary>
    private static readonly XmlReaderSettings RootSniffSettings = new XmlReaderSettings
    {
        DtdProcessing = DtdProcessing.Ignore,
        XmlResolver = null,
        IgnoreWhitespace = true,
        IgnoreComments = true,
        IgnoreProcessingInstructions = true,
        CloseInput = true,
    };

    /// <summary>
    /// Compared case-insensitively against the root element's local name.
    /// </summary>
    private const string PowerCenterRootElement = "POWERMART";

    /// <inheritdoc />
    public IReadOnlySet<string> EtlExtensions => DefaultEtlExtensions;

    /// <inheritdoc />
    public bool IsEtlExtension(string path)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return false;
        }
        var extension = Path.GetExtension(path);
        // Path.GetExtension returns only the last suffix, so "a.dtsx.bak" gives ".bak" and is
        // rejected.
        return !string.IsNullOrEmpty(extension) && DefaultEtlExtensions.Contains(extension);
    }

    /// <inheritdoc />
    public bool IsBuildOutputPath(string relativePath)
    {
        if (string.IsNullOrWhiteSpace(relativePath))
        {
            return false;
        }
        // Split into segments and check whether any directory segment is a
        // build-output directory; the final (file-name) segment is not considered.
        return relativePath
            .Replace('\\', '/')
            .Split('/')
            .SkipLast(1)
            .Any(BuildOutputDirectories.Contains);
    }

    /// <inheritdoc />
    public IReadOnlyList<string> FindEtlFiles(string stagedRoot)
    {
        if (string.IsNullOrWhiteSpace(stagedRoot) || !Directory.Exists(stagedRoot))
        {
            return Array.Empty<string>();
        }

        // Each path is made relative to stagedRoot first, so a "bin" or "obj" folder above the
        // root never excludes anything.
        return Directory
            .EnumerateFiles(stagedRoot, "*", SearchOption.AllDirectories)
            .Where(IsEtlExtension)
            .Where(path => !IsBuildOutputPath(Path.GetRelativePath(stagedRoot, path)))
            .ToList();
    }

    /// <inheritdoc />
    public Result ValidateDtsxNamespace(string filePath)
    {
        return ValidateNamespace(filePath, SsisNamespaceUris);
    }

    /// <inheritdoc />
    public Result ValidateParamsNamespace(string filePath)
    {
        return ValidateNamespace(filePath, ParamsNamespaceUris);
    }

    /// <inheritdoc />
    public bool IsNonPowerCenterXml(string filePath)
    {
        if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
        {
            return false;
        }

        try
        {
            using var stream = File.OpenRead(filePath);
            using var reader = XmlReader.Create(stream, RootSniffSettings);
            // Succeeds only when the root element is not POWERMART, so any other well-formed XML
            // root counts. An unreadable, malformed or missing file returns false, which treats it
            // as not classifiable.
            return reader.MoveToContent() == XmlNodeType.Element
                && !reader.LocalName.Equals(PowerCenterRootElement, StringComparison.OrdinalIgnoreCase);
        }
        catch (Exception ex) when (ex is XmlException or IOException or UnauthorizedAccessException)
        {
            return false;
        }
    }

    /// <summary>
    /// Accepts the file when the root element's own namespace or any xmlns declaration on the root
    /// is in the expected set. Only the root is read, so a namespace declared deeper in the
    /// document is not seen.
    /// </summary>
    private static Result ValidateNamespace(string filePath, IReadOnlySet<string> expectedNamespaces)
    {
        if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
        {
            return Result.Failure(
                "ADD0013",
                ("Path", filePath));
        }

        try
        {
            using var stream = File.OpenRead(filePath);
            using var reader = XmlReader.Create(stream, ReaderSettings);
            // MoveToContent skips the declaration, whitespace and comments. An empty or text-only
            // file yields a non-element node and fails here, not later.
            if (!reader.MoveToContent().Equals(XmlNodeType.Element))
            {
                return Result.Failure("ADD0014");
            }

            if (expectedNamespaces.Contains(reader.NamespaceURI))
            {
                return Result.Success();
            }

            // The package namespace may be declared as a namespace-valued
            // attribute on the root rather than as the element's own namespace.
            if (reader.HasAttributes)
            {
                while (reader.MoveToNextAttribute())
                {
                    // Matches both the default declaration "xmlns" and prefixed ones such as
                    // "xmlns:DTS", so a root in another namespace still passes if it declares the
                    // package namespace.
                    if ((reader.Name == "xmlns" || reader.Name.StartsWith("xmlns:", StringComparison.Ordinal))
                        && expectedNamespaces.Contains(reader.Value))
                    {
                        return Result.Success();
                    }
                }
            }

            return Result.Failure("ADD0015");
        }
        catch (XmlException ex)
        {
            return Result.Failure(
                "ADD0016",
                ("Details", ex.Message));
        }
        catch (IOException ex)
        {
            return Result.Failure(
                "ADD0017",
                ("Details", ex.Message));
        }
        catch (UnauthorizedAccessException ex)
        {
            return Result.Failure(
                "ADD0018",
                ("Details", ex.Message));
        }
    }
}
