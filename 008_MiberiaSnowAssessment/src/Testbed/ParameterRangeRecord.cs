/*
 * Holds one range for one or more named parameters, with optional low and high bounds, unit and
 * diagnostic.
 */
using System.Collections.Concurrent;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed;

public sealed record ParameterRangeRecord(
    IReadOnlyList<string> Names,
    string Kind,
    string? Low,
    string? High,
    string LimitType,
    string DerivedFrom,
    string? Unit,
    string? Diagnostic);
