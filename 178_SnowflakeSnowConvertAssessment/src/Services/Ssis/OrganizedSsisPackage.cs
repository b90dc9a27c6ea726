using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Assessment.Models.Ssis;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// Components of a package organized by type.
/// </summary>
public sealed class OrganizedSsisPackage
{
    /// <summary>
    /// Path to the package file (DTSX).
    /// </summary>
    public required string PackagePath { get; init; }

    /// <summary>
    /// Connection managers defined in the package.
    /// </summary>
    public List<SsisComponent> ConnectionManagers { get; } = new();

    /// <summary>
    /// Control flow components.
    /// </summary>
    public List<SsisComponent> ControlFlowComponents { get; } = new();

    /// <summary>
    /// Data flow components grouped by name, compared case-insensitively.
    /// </summary>
    public Dictionary<string, List<SsisComponent>> DataFlowComponentsByName { get; } = new(StringComparer.OrdinalIgnoreCase);

}
