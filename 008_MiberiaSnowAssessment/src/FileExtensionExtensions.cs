using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Miberia.Snow.Assessment;

public static class FileExtensionExtensions
{
    /// <summary>
    /// Keys listed here win over the name match in ToSourceFormat, so a FileExtensions member whose
    /// name differs from its SourceFormat name needs an entry here or it maps to null.
    /// </summary>
    private static readonly Dictionary<FileExtensions, SourceFormat> SourceFormatAliases = new()
    {
        [FileExtensions.MultiLoad] = SourceFormat.MLOAD,
        [FileExtensions.FastLoad] = SourceFormat.FLOAD,
        [FileExtensions.ScriptSQL] = SourceFormat.TPUMPSCRIPT
    };
    /// <summary>
    /// Checks if the provided FileExtensions type is a script type
    /// </summary>
    /// <param name="kind">
    /// The kind of FileExtensions to check
    /// </param>
    /// <returns>
    /// This function returns true if the file extension is a script file type, false in any other case (.e.g FileExtension.None, FileExtension.Multifile)
    /// </returns>
    public static bool IsScript(this FileExtensions kind)
    {
        // A combined value counts as a script when any one of its flags is a script flag.
        return GetKind(kind) == FileKind.Script;
    }

    /// <summary>
    /// Returns the kind of the file extension. Either <see cref="FileKind.Sql"/> or <see cref="FileKind.Script"/>
    /// </summary>
    /// <param name="extension">
    /// The file extension to get the kind from
    /// </param>
    public static FileKind GetKind(this FileExtensions extension)
    {
        // Any script flag makes the result Script, so a value mixing SQL and script flags is a
        // Script, and None gives Sql. A flag added to FileExtensions stays Sql until it is added
        // to this mask.
        if ((extension & (FileExtensions.IgnoreExtension | FileExtensions.Unsupported)) != 0)
            return FileKind.Unsupported;
        return (extension & (FileExtensions.BTEQ | FileExtensions.FastLoad | FileExtensions.MultiLoad | FileExtensions.TPT | FileExtensions.TPump | FileExtensions.ScriptSQL))
            is 0
            ? FileKind.Sql
            : FileKind.Script;
    }

    /// <summary>
    /// Gets the <see cref="Snowflake.SnowConvert.CodeUnitRegistry.SourceFormat"/> taking into account
    /// the explicit alias mappings below plus fallback to identical name match
    /// </summary>
    public static SourceFormat? ToSourceFormat(this FileExtensions? fileExtension)
    {
        // Null and None both mean no format, so None is never handed to the name match.
        if (!fileExtension.HasValue || fileExtension.Value is FileExtensions.None)
        {
            return null;
        }

        // First check explicit alias mappings
        if (SourceFormatAliases.TryGetValue(fileExtension.Value, out var alias))
        {
            return alias;
        }

        // Fallback to exact name match and ignore case
        return Enum.TryParse<SourceFormat>(fileExtension.Value.ToString(), true, out var match)
            ? match
            : null;
    }

    /// <summary>
    /// Returns the display name for the file extension. Returns FLOAD for FastLoad, MLOAD for MultiLoad and the UpperCase of the name in every other case
    /// </summary>
    /// <param name="extension">
    /// This function provides a name for the file extension
    /// </param>
    public static string GetName(this FileExtensions extension)
    {
        // Only the exact FastLoad and MultiLoad values are renamed; a combined flag value falls to
        // ToString, which gives a comma-separated list of names, so the result is upper-cased, for
        // example "BTEQ, TPT".
        return extension switch
        {
            FileExtensions.FastLoad => "FLOAD",
            FileExtensions.MultiLoad => "MLOAD",
            _ => extension.ToString().ToUpper()
        };
    }
}
