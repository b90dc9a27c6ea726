using System;
using System.Collections.Generic;

namespace Miberia.Snow.Common.Utils
{
    /// <summary>
    /// Validates column data types before they are rendered inside a UNIQUE, PRIMARY KEY or
    /// FOREIGN KEY constraint or a secondary index of a <c>CREATE HYBRID TABLE</c> statement.
    /// </summary>
    public static class HybridTableIndexedColumnDataTypeValidator
    {
        /// <summary>
        /// Canonical Snowflake type name for timezone-aware timestamps.
        /// </summary>
        public const string TimestampTzSnowflakeTypeName = "TIMESTAMP_TZ";

        /// <summary>
        /// Matched case-insensitively on the base name, so "variant" and "VARIANT(…)" are both
        /// rejected for every constraint kind, including secondary index keys and INCLUDE columns.
        /// </summary>
        private static readonly HashSet<string> AlwaysUnsupportedTypeNames = new(StringComparer.OrdinalIgnoreCase)
        {
            "VARIANT",
            "SUPER",
            "OBJECT",
            "ARRAY",
            "GEOGRAPHY",
            "GEOMETRY",
            "VECTOR",
            "UUID",
        };

        /// <summary>
        /// Both spellings are treated as the same type; the length suffix is stripped first, so
        /// "TIMESTAMP_TZ(9)" matches too.
        /// </summary>
        private static readonly HashSet<string> TimestampTzTypeNames = new(StringComparer.OrdinalIgnoreCase)
        {
            TimestampTzSnowflakeTypeName,
            "TIMESTAMPTZ",
        };

        /// <summary>
        /// Timezone-aware timestamps are rejected only for PRIMARY KEY, UNIQUE and FOREIGN KEY;
        /// secondary index keys and INCLUDE columns are not in this set and pass.
        /// </summary>
        private static readonly HashSet<HybridIndexedColumnConstraintKind> TimestampTzRestrictedKinds = new()
        {
            HybridIndexedColumnConstraintKind.PrimaryKey,
            HybridIndexedColumnConstraintKind.Unique,
            HybridIndexedColumnConstraintKind.ForeignKey,
        };

        /// <summary>
        /// Validates the supplied data type for the supplied constraint kind.
        /// </summary>
        /// <param name="columnName">Column name (used in the diagnostic message).</param>
        /// <param name="dataTypeName">Resolved Snowflake type name as surfaced by the Miberia AST (e.g., "VARIANT" or "TIMESTAMP_TZ(9)").</param>
        /// <param name="constraintKind">Kind of constraint that will reference the column.</param>
        public static HybridColumnDataTypeValidationResult Validate(
            string columnName,
            string dataTypeName,
            HybridIndexedColumnConstraintKind constraintKind)
        {
            string baseTypeName = ExtractBaseTypeName(dataTypeName);
            // A null, empty or whitespace type name cannot be classified, so it is let through
            // rather than rejected.
            if (baseTypeName.Length == 0)
            {
                return HybridColumnDataTypeValidationResult.Supported;
            }

            bool isAlwaysUnsupported = AlwaysUnsupportedTypeNames.Contains(baseTypeName);
            bool isConditionallyUnsupported =
                TimestampTzTypeNames.Contains(baseTypeName) &&
                TimestampTzRestrictedKinds.Contains(constraintKind);

            if (!isAlwaysUnsupported && !isConditionallyUnsupported)
            {
                return HybridColumnDataTypeValidationResult.Supported;
            }

            // The reported type is upper-cased without its parameters, e.g. "timestamptz(9)"
            // becomes "TIMESTAMPTZ".
            string normalizedType = baseTypeName.ToUpperInvariant();
            string message =
                $"Column '{columnName}' has data type '{normalizedType}', " +
                $"which is not supported for {DescribeConstraintKind(constraintKind)} columns on Snowflake Hybrid Tables.";

            return HybridColumnDataTypeValidationResult.Unsupported(columnName, normalizedType, constraintKind, message);
        }

        private static string ExtractBaseTypeName(string dataTypeName)
        {
            if (string.IsNullOrWhiteSpace(dataTypeName))
            {
                return string.Empty;
            }

            string trimmed = dataTypeName.Trim();
            int openParen = trimmed.IndexOf('(');
            // Keeps only the text before the first '(' and trims the space before it, e.g. "
            // VARCHAR (10) " gives "VARCHAR".
            return openParen < 0 ? trimmed : trimmed[..openParen].TrimEnd();
        }

        private static string DescribeConstraintKind(HybridIndexedColumnConstraintKind constraintKind)
        {
            return constraintKind switch
            {
                HybridIndexedColumnConstraintKind.PrimaryKey => "PRIMARY KEY",
                HybridIndexedColumnConstraintKind.Unique => "UNIQUE",
                HybridIndexedColumnConstraintKind.ForeignKey => "FOREIGN KEY",
                HybridIndexedColumnConstraintKind.SecondaryIndexKey => "secondary index",
                HybridIndexedColumnConstraintKind.SecondaryIndexInclude => "secondary index INCLUDE",
                _ => throw new ArgumentOutOfRangeException(nameof(constraintKind), constraintKind, null),
            };
        }
    }
}
