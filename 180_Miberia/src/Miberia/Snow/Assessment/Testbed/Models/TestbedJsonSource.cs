/*
 * Immutable record describing one JSON source: nullable object, view, alias, file, root and parent
 * settings, plus read-only lists of its columns, projections and issues.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedJsonSource(
    string? Object,
    string? View,
    string? Alias,
    string? FilePath,
    string? FileOption,
    string? RootPath,
    string? ParentObject,
    string? ParentColumn,
    IReadOnlyList<TestbedJsonColumn> Columns,
    IReadOnlyList<TestbedJsonProjection> Projection,
    IReadOnlyList<TestbedJsonSourceIssue> Issues
);
