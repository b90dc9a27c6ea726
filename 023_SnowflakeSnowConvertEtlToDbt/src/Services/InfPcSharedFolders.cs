using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Matches folders whose Shared property equals SHARED, ignoring case.
/// </summary>
public static class InfPcSharedFolders
{
    private const string SharedFolderPropertyValue = "SHARED";

    /// <summary>
    /// Checks whether an Informatica folder is a SHARED folder.
    /// </summary>
    /// <param name="folder">
    /// The Informatica folder to verify.
    /// </param>
    /// <returns>
    /// True if the <paramref name="folder"/> is shared; otherwise false.
    /// </returns>
    public static bool IsShared(InfPcFolder folder) =>
        string.Equals(folder.Shared.Value?.Value.AsString(), SharedFolderPropertyValue, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Creates a representation of Shared Artifacts.
    /// </summary>
    /// <param name="folders">
    /// Folders whose shared artifacts will be represented.
    /// </param>
    /// <returns>
    /// Array of shared folder contents
    /// </returns>
    public static InformaticaSharedFolderContents[] From(IEnumerable<InfPcFolder> folders, ILogger logger) =>
        [
            .. folders
                .Where(IsShared)
                .Select(folder => InformaticaSharedFolderContents.CreateFromFolder(folder, logger))
        ];
}
