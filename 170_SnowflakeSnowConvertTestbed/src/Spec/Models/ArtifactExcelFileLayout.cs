/*
 * Immutable record of optional Excel artifact layout values: sheet, header-row flag, package and
 * connection-manager details, file path parts, expression variables and issues, each defaulting to
 * null when unset.
 */
#nullable enable

using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models
{
    public sealed record ArtifactExcelFileLayout(
        string? Sheet = null,
        bool? HeaderRow = null,
        string? PackagePath = null,
        string? ConnectionManagerName = null,
        bool? IsProjectLevelConnection = null,
        string? DesignTimePath = null,
        string? SourcePath = null,
        string? FileName = null,
        string? FilePathExpression = null,
        IReadOnlyList<ArtifactFlatFileVariable>? ExpressionVariables = null,
        IReadOnlyList<string>? Issues = null);
}
