/*
 * Picks a partition column for a code unit in order of precedence: a non-blank prune column, then
 * the first named primary-key column in the unit's signature, then a non-blank distribution
 * column, else null.
 */
using CodeUnitRegistry = Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor;

public sealed class PartitionColumnSuggester : IPartitionColumnSuggester
{
    public string? Suggest(
        CodeUnitRegistry.CodeUnit unit,
        string? pruneColumn = null,
        string? distributionColumn = null)
    {
        if (!string.IsNullOrWhiteSpace(pruneColumn))
        {
            // Whitespace is trimmed before quotes, so ` "id" ` becomes id.
            return pruneColumn.Trim().Trim('"');
        }

        foreach (var column in unit.Signature?.Columns ?? [])
        {
            if (column.IsPrimaryKey == true && !string.IsNullOrWhiteSpace(column.Name))
            {
                return CloudWorkflowTargetIdentifierNormalization.NormalizeQuotedPart(column.Name) ?? column.Name;
            }
        }

        return !string.IsNullOrWhiteSpace(distributionColumn)
            ? distributionColumn.Trim().Trim('"')
            : null;
    }
}
