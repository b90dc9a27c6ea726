/*
 * Recognizes a TD_NORMALIZE_MEET table function call that has a supported shape and captures what
 * a rewrite needs: the source CTE name, the key and period column names, whether a count column is
 * returned, and the output alias and column names. TryRead checks the context flag and the
 * function name. TryReadCall then validates, in order, the arguments, the enclosing CTE, the
 * RETURNS list and the AS clause, and any helper that fails rejects the whole call. The pass or
 * fail result is stored as a decoration on the node, so IsSupported can answer later without
 * reading the call again.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Utilities
{
    /// <summary>
    /// Reads a supported Teradata <c>TD_NORMALIZE_MEET</c> table function call.
    /// </summary>
    public sealed class TdNormalizeMeetCall
    {
        /// <summary>
        /// Decoration key under which TryRead stores whether a call passed the checks; IsSupported
        /// reads the same key, so both must keep using this constant.
        /// </summary>
        private const long SupportedDecorationKey = 5102847361928473700L;
        private const string VariantTypeName = "VARIANT_TYPE";
        /// <summary>
        /// Reserved names: AreDistinctColumnNames seeds its set with them, so no key or period
        /// column may share a name with one. These are compile-time constants, so their later
        /// declaration does not matter.
        /// </summary>
        private static readonly string[] RewriteColumnNames = { RowNumberName, GroupStartName, GroupIdName };

        public const string RowNumberName = "RowNumber";
        public const string GroupStartName = "GroupStartFlag";
        public const string GroupIdName = "GroupID";

        private TdNormalizeMeetCall(
            string sourceName,
            List<string> keyNames,
            string periodName,
            bool hasCount,
            string tableAlias,
            List<string> outputNames)
        {
            SourceName = sourceName;
            KeyNames = keyNames;
            PeriodName = periodName;
            HasCount = hasCount;
            TableAlias = tableAlias;
            OutputNames = outputNames;
        }

        public string SourceName { get; }
        public IReadOnlyList<string> KeyNames { get; }
        public string PeriodName { get; }
        public bool HasCount { get; }
        public string TableAlias { get; }
        public IReadOnlyList<string> OutputNames { get; }

        public static bool TryRead(
            TdTableFunction node,
            T12ToSnowReplacerContext ctx,
            [NotNullWhen(true)] out TdNormalizeMeetCall? call)
        {
            call = null;
            // A call is handled only when the period data type option is on and the call has no
            // column names sequence. These early rejections store no decoration, so IsSupported
            // repeats the check for such nodes.
            if (!ctx.UsePeriodDatatype || node.ColumnNamesSequence.HasValue)
            {
                return false;
            }

            // Identifier comparisons use the resolver's key factory when a resolver exists, and
            // otherwise the shared SqlSymbolKeyFactory instance.
            var names = new IdentifierNameComparer(ctx.SymbolResolver?.KeyFactory ?? SqlSymbolKeyFactory.Instance);
            if (node.Function is not SqlFunctionExpr function || !IsNormalizeMeetName(function, names))
            {
                return false;
            }

            var supported = TryReadCall(node, function, ctx, names, out call);
            // Both outcomes are cached, so a call with the right name but an unsupported shape is
            // remembered as false.
            DecorationUtils.SetDecoration(node, ctx.ItemInstance, SupportedDecorationKey, supported);
            return supported;
        }

        public static bool IsSupported(TdTableFunction node, T12ToSnowReplacerContext ctx)
        {
            // Reuses the cached answer once TryRead has got past the name check for this node;
            // otherwise it runs TryRead, which may add the decoration.
            if (ctx.ItemInstance.GetDecoration<bool>(SupportedDecorationKey).TryGetValue(node, out var supported))
            {
                return supported;
            }

            return TryRead(node, ctx, out _);
        }

        private static bool TryReadCall(
            TdTableFunction node,
            SqlFunctionExpr function,
            T12ToSnowReplacerContext ctx,
            IdentifierNameComparer names,
            [NotNullWhen(true)] out TdNormalizeMeetCall? call)
        {
            call = null;
            var arguments = function.ArgumentList.Arguments;
            // The call must have exactly two arguments: a NEW VARIANT_TYPE(...) holding one or
            // more key columns, then the period column.
            if (arguments.Count != 2)
            {
                return false;
            }

            if (FunctionArgumentUtils.GetExpression(arguments[0]) is not SqlNewExpr constructor
                || constructor.ArgumentList?.Arguments is not { Count: > 0 } keyArguments
                || !names.Equals(constructor.Name.GetName(), VariantTypeName))
            {
                return false;
            }

            // qualifier is shared by every TryReadColumn call, so all qualified columns must name
            // the same relation. For NEW VARIANT_TYPE(t.a, t.b), t.p this yields keys [a, b],
            // period p and qualifier t.
            string? qualifier = null;
            var keyNames = new List<string>();
            foreach (var keyArgument in keyArguments)
            {
                if (!TryReadColumn(FunctionArgumentUtils.GetExpression(keyArgument), names, ref qualifier, out var keyName))
                {
                    return false;
                }

                keyNames.Add(keyName);
            }

            if (!TryReadColumn(FunctionArgumentUtils.GetExpression(arguments[1]), names, ref qualifier, out var periodName))
            {
                return false;
            }

            // At least one column must be qualified, and the qualifier must name a CTE in an
            // enclosing WITH. The key and period names must also be distinct from each other and
            // from the reserved names.
            if (qualifier == null
                || !TryFindEnclosingCteName(qualifier, ctx, names, out var sourceName)
                || !AreDistinctColumnNames(keyNames, periodName, names))
            {
                return false;
            }

            // The RETURNS list must fit the key count: with two keys it needs 3 or 4 columns, and
            // a 4th column means a count column is returned.
            if (!TryReadReturns(node, keyNames.Count, out var returnsNames, out var hasCount))
            {
                return false;
            }

            // An AS clause is required because its alias name becomes TableAlias.
            if (!node.AsClause.HasValue || !TryReadOutputNames(node.AsClause.Value, returnsNames, out var outputNames))
            {
                return false;
            }

            call = new TdNormalizeMeetCall(sourceName, keyNames, periodName, hasCount, node.AsClause.Value.Name.GetName()!, outputNames);
            return true;
        }

        private static bool IsNormalizeMeetName(SqlFunctionExpr function, IdentifierNameComparer names)
        {
            if (!names.Equals(function.GetFunctionName(NameFormat.Unformatted), "TD_NORMALIZE_MEET"))
            {
                return false;
            }

            // Accepts the bare name or the name qualified by TD_SYSFNLIB; any other qualifier or
            // deeper qualification is rejected.
            return function.Name switch
            {
                SqlSingleNameExpr => true,
                SqlQualifiedNameExpr { Left: SqlSingleNameExpr database } => names.Equals(database.GetName(), "TD_SYSFNLIB"),
                _ => false
            };
        }

        /// <summary>
        /// Accepts a bare column or a two-part qualifier.column name; a bare name leaves qualifier
        /// unchanged. The first qualified name sets the qualifier and later ones must match it
        /// under the comparer, so t.a followed by u.b fails.
        /// </summary>
        private static bool TryReadColumn(SqlExpr argument, IdentifierNameComparer names, ref string? qualifier, out string columnName)
        {
            columnName = string.Empty;
            switch (argument)
            {
                case SqlSingleNameExpr column:
                    columnName = column.GetName();
                    return true;
                case SqlQualifiedNameExpr { Left: SqlSingleNameExpr qualifierName, Right: SqlSingleNameExpr column }:
                {
                    var name = qualifierName.GetName();
                    if (qualifier != null && !names.Equals(qualifier, name))
                    {
                        return false;
                    }

                    qualifier = name;
                    columnName = column.GetName();
                    return true;
                }
                default:
                    return false;
            }
        }

        private static bool TryFindEnclosingCteName(
            string qualifier,
            T12ToSnowReplacerContext ctx,
            IdentifierNameComparer names,
            out string cteName)
        {
            // Walks the parents in the order GetParents yields them and stops at the first WITH
            // that contains a matching CTE. It returns the CTE's own spelling rather than the
            // qualifier's.
            foreach (var parent in ctx.GetParents())
            {
                if (parent is not SqlWithCte withCte)
                {
                    continue;
                }

                var cte = withCte.CTEs.OfType<SqlCommonTableExpression>()
                    .FirstOrDefault(cte => names.Equals(cte.GetName(), qualifier));
                if (cte != null)
                {
                    cteName = cte.GetName()!;
                    return true;
                }
            }

            cteName = string.Empty;
            return false;
        }

        private static bool AreDistinctColumnNames(List<string> keyNames, string periodName, IdentifierNameComparer comparer)
        {
            // The set starts with the three reserved names and uses the identifier comparer. A key
            // named GroupID, or two keys the comparer treats as equal, makes Add return false.
            var names = new HashSet<string>(RewriteColumnNames, comparer);
            foreach (var name in keyNames.Append(periodName))
            {
                if (!names.Add(name))
                {
                    return false;
                }
            }

            return true;
        }

        private static bool TryReadReturns(
            TdTableFunction node,
            int keyCount,
            out List<string> returnsNames,
            out bool hasCount)
        {
            returnsNames = new List<string>();
            hasCount = false;
            // Only the first RETURNS option is read, and it must carry its column-list form.
            var returns = node.Options.OfType<TdReturnsNameOrList>().FirstOrDefault();
            if (returns == null || !returns.ReturnsValue.HasValue2)
            {
                return false;
            }

            var columns = returns.ReturnsValue.Value2.Columns;
            if (columns.Count != keyCount + 1 && columns.Count != keyCount + 2)
            {
                return false;
            }

            // The column right after the keys must have a PERIOD type; with two keys, for example,
            // that is columns[2].
            if (!columns[keyCount].DataType.HasValue
                || columns[keyCount].DataType!.Value is not TdPeriodType)
            {
                return false;
            }

            returnsNames = columns.Select(column => column.ColumnName.GetName()!).ToList();
            hasCount = columns.Count == keyCount + 2;
            return true;
        }

        private static bool TryReadOutputNames(SqlAsClause asClause, List<string> returnsNames, out List<string> outputNames)
        {
            // Without a Teradata column name list, the RETURNS names are used directly as the same
            // list. With one, its length must equal the RETURNS count and its names replace them.
            outputNames = returnsNames;
            if (asClause is not TdAsClause { ColumnNameList.HasValue: true } tdAsClause)
            {
                return true;
            }

            var names = tdAsClause.ColumnNameList!.Value.ColumnNames;
            if (names.Count != returnsNames.Count)
            {
                return false;
            }

            outputNames = names.Select(name => name.GetName()!).ToList();
            return true;
        }
    }
}
