/*
 * Wraps the outcome of a source query. The private constructor leaves the Success factory and the
 * shared Failed instance as the only ways to build one, so a failed result has an empty row list
 * rather than null.
 */
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>The rows a source query returned, or a failed query with no rows.</summary>
public sealed class SourceQueryResult
{
    private SourceQueryResult(IReadOnlyList<IReadOnlyDictionary<string, object>> rows, bool succeeded)
    {
        Rows = rows;
        Succeeded = succeeded;
    }

    public IReadOnlyList<IReadOnlyDictionary<string, object>> Rows { get; }

    public bool Succeeded { get; }

    public static SourceQueryResult Success(IReadOnlyList<IReadOnlyDictionary<string, object>> rows) =>
        new(rows, true);

    /// <summary>
    /// A single static instance is returned for every failure, so it is the same object each time.
    /// </summary>
    public static SourceQueryResult Failed { get; } =
        new(Array.Empty<IReadOnlyDictionary<string, object>>(), false);
}
