/*
 * Decides whether a window ORDER BY key on a column with a UTF-8 binary collation can be
 * rewritten, and builds the rewritten key. IsProvableKey checks the source key against the symbol
 * table. TryBuildAdmittedWindowKey, and its per-position form TryBuildKeyAt, turn the converted
 * key into nested RTRIM, REGEXP_REPLACE, CONCAT and COLLATE calls. Parentheses are stripped with
 * Unwrap before any COLLATE test, and every builder leaves its out value null when it returns
 * false.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>Builds window ORDER BY keys for columns collated with a UTF-8 binary collation.</summary>
    public static class TSqlUtf8BinaryCollationKey
    {
        /// <summary>
        /// Matched case-insensitively at the end of the collation name, so any collation ending in
        /// _bin2_utf8 qualifies.
        /// </summary>
        private const string Utf8BinaryCollationSuffix = "_BIN2_UTF8";
        private const string BinaryCollation = "utf8";
        private const string SpaceCharacter = " ";
        private const string AboveSpaceSegmentPattern = @"( *)([^\\x00-\\x20])";
        private const string AboveSpaceSegmentMarker = @"D\\1\\2";
        private const string BelowSpaceSegmentPattern = @"( *)([\\x00-\\x1F])";
        private const string BelowSpaceSegmentMarker = @"B\\1\\2";
        private const string EndMarker = "C";
        private const int MaxDeclaredVarcharLength = 8000;

        private static SqlEmit Sql => SqlEmit.Instance;

        /// <summary>Returns true when <paramref name="key"/> is a UTF-8 binary collated column of the single
        /// FROM table and that column is declared <c>VARCHAR</c> with a length between 1 and 8000. Other FROM
        /// shapes fail closed.</summary>
        public static bool IsProvableKey(
            SqlExpr key,
            SqlFromClause fromClause,
            IAnsiSymbolResolver resolver)
        {
            return IsAdmittedKey(key, fromClause, resolver);
        }

        /// <summary>Builds the single-key window ORDER-BY key expression.  Takes the converted key, peels its
        /// parentheses and one layer of outer COLLATE, then emits
        /// <c>COLLATE(CONCAT(REGEXP_REPLACE(REGEXP_REPLACE(RTRIM(value,' '), above-space pattern, 'D\\1\\2'),
        /// below-space pattern, 'B\\1\\2'),'C'),'utf8')</c>.</summary>
        public static bool TryBuildAdmittedWindowKey(SqlExpr sourceKey, SqlExpr convertedKey, out SqlExpr windowKey)
        {
            // The source key decides admission; the converted key only supplies the value, and its
            // own collation is dropped in favour of utf8.
            windowKey = null;
            if (!TryGetUtf8BinaryCollate(sourceKey, out _))
            {
                return false;
            }
            // Fails unless the converted key, after stripping parentheses, is still a COLLATE with
            // a value.
            var unwrapped = Unwrap(convertedKey) as SqlExprCollate;
            var value = unwrapped?.Value;
            if (value == null)
            {
                return false;
            }
            // The calls wrap each other in order: trailing spaces are trimmed first, then the two
            // replacements tag segments with D and B, then C is appended and the result is
            // collated.
            var rightTrimmed = Function("RTRIM", value, Sql.LiteralExpr(SpaceCharacter));
            var markedAbove = Function("REGEXP_REPLACE", rightTrimmed, Sql.LiteralExpr(AboveSpaceSegmentPattern), Sql.LiteralExpr(AboveSpaceSegmentMarker));
            var markedBelow = Function("REGEXP_REPLACE", markedAbove, Sql.LiteralExpr(BelowSpaceSegmentPattern), Sql.LiteralExpr(BelowSpaceSegmentMarker));
            var appendedEnd = Function("CONCAT", markedBelow, Sql.LiteralExpr(EndMarker));
            windowKey = Function("COLLATE", appendedEnd, Sql.LiteralExpr(BinaryCollation));
            return true;
        }

        /// <summary>Builds a per-position window ORDER-BY key from the <paramref name="index"/>-th primary ORDER
        /// BY columns.  Reuses the same rewrite the single-key path uses.</summary>
        public static bool TryBuildKeyAt(
            SqlOrderBy sourceOrderBy,
            SqlOrderBy convertedOrderBy,
            int index,
            out SqlExpr key)
        {
            key = null;
            // Both lists must have the same count, and index must be in range for them. A null
            // source list compares unequal and returns false, and a column that is not a
            // SqlOrderDirection also fails.
            if (sourceOrderBy?.Columns.Count == convertedOrderBy.Columns.Count
                && sourceOrderBy.Columns[index] is SqlOrderDirection source
                && convertedOrderBy.Columns[index] is SqlOrderDirection convertedCol)
            {
                return TryBuildAdmittedWindowKey(source.Expr, convertedCol.Expr, out key);
            }

            return false;
        }

        /// <summary>
        /// Emits name(arg1, ...), wrapping each expression as an argument in the given order.
        /// </summary>
        private static SqlExpr Function(string name, params SqlExpr[] arguments)
        {
            var argumentList = new System.Collections.Generic.List<SqlArgumentBase>();
            foreach (var argument in arguments)
            {
                argumentList.Add(Sql.Argument(argument));
            }

            return Sql.FunctionExpr(Sql.SingleNameExpr(name), Sql.ArgumentList(argumentList));
        }

        private static bool IsAdmittedKey(SqlExpr key, SqlFromClause fromClause, IAnsiSymbolResolver resolver)
        {
            // Admits only a COLLATE applied directly to a single column name, and only when a
            // resolver is available.
            if (!TryGetUtf8BinaryCollate(key, out var collate)
                || collate.Value is not ISqlSingleNameExpr { } columnName
                || resolver == null)
            {
                return false;
            }

            // Requires exactly one FROM table, and it must be a plain table reference; joins or
            // several tables fail.
            var tablesSeq = fromClause?.Tables;
            if (tablesSeq == null
                || tablesSeq.Count != 1
                || tablesSeq.First is not ISqlSingleTableReference { } table)
            {
                return false;
            }

            var tableSymbol = TSqlTopRewriteUtils.ResolveTableSymbol(table.GetBaseTableName(), resolver);
            if (tableSymbol == null || tableSymbol.HasAlteredColumns)
            {
                return false;
            }

            var columnNameText = columnName.GetName(NameFormat.RawName);
            // The column name is matched case-insensitively, and the symbol's own spelling builds
            // the Table.Column lookup key.
            var columnSymbolName = tableSymbol.TypeElementNameList.FirstOrDefault(name =>
                string.Equals(name, columnNameText, StringComparison.OrdinalIgnoreCase));
            if (columnSymbolName == null)
            {
                return false;
            }

            var columnSymbol = resolver.GetSymbol<IColumnSymbol>(tableSymbol.ObjectName + "." + columnSymbolName);
            var sqlType = columnSymbol?.Type?.Value;
            if (!sqlType.HasValue || sqlType.Value != SqlType.Varchar)
            {
                return false;
            }

            var declaredLength = columnSymbol.Type.Size;
            // Only a declared length with precision counts: 50 passes, while 0, 8001 or a size
            // without precision fail.
            if (declaredLength is { HasPrecision: true })
            {
                var length = declaredLength.Precision;
                return length > 0 && length <= MaxDeclaredVarcharLength;
            }

            return false;
        }

        private static bool TryGetUtf8BinaryCollate(SqlExpr key, out SqlExprCollate collate)
        {
            collate = Unwrap(key) as SqlExprCollate;
            var collation = collate?.Collate?.CollationName?.GetName(NameFormat.DbObject | NameFormat.WithOutBraces);
            return collation != null && collation.EndsWith(Utf8BinaryCollationSuffix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Strips parentheses recursively only when they hold exactly one expression, so ((x))
        /// becomes x while a multi-item parenthesized list stays as is.
        /// </summary>
        private static SqlExpr Unwrap(SqlExpr expr)
        {
            if (expr is SqlParenthesizedExpr { Expr: { Count: 1 } } parenthesized)
            {
                return Unwrap(parenthesized.Expr.First);
            }

            return expr;
        }
    }
}
