using System;
using System.Linq;
using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Assessment.Core.Models;

/// <summary>
/// Represents a database object (stored procedure, function, table, view) parsed from CSV.
/// </summary>
public record DatabaseObject
{
    /// <summary>
    /// Full SnowConvert ID (e.g., "ShortCircuit.AdventureWorksDW2016.dbo.FactInternetSales.StoredProcedure")
    /// </summary>
    public string? Id { get; init; }

    /// <summary>
    /// Object name (e.g., "FactInternetSales")
    /// </summary>
    public required string Name { get; init; }

    /// <summary>
    /// Fully qualified name (e.g., "dbo.FactInternetSales")
    /// </summary>
    public required string FullName { get; init; }

    /// <summary>
    /// Schema name (e.g., "dbo")
    /// </summary>
    public required string Schema { get; init; }

    /// <summary>
    /// Database name (e.g., "AdventureWorksDW2016")
    /// </summary>
    public string? Database { get; init; }

    /// <summary>
    /// Object type (StoredProcedure, UDF, Table, View, Function, Trigger)
    /// </summary>
    public required TopLevelObjectType Type { get; init; }

    /// <summary>
    /// Source CSV filename (for debugging)
    /// </summary>
    public required string SourceFile { get; init; }

    /// <summary>
    /// Dependency information for this object
    /// </summary>
    public DependencyInfo Dependencies { get; init; }
}
