using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.Contracts;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Shared machinery for the replacers of the TSQL <c>COLUMNPROPERTY(t.object_id, t.name, '&lt;property&gt;')</c> family. Each subclass replaces
    /// one property with an expression built from catalog columns, but only when the call describes a single column row of a supported column
    /// source and is evaluated per source row.
    /// </summary>
    public abstract class TSqlColumnPropertyCatalogFunctionReplacer : TSqlCatalogMetadataFunctionReplacer
    {
        protected const string IsIdentityProperty = "IsIdentity";
        protected const string IsComputedProperty = "IsComputed";
        protected const string AllowsNullProperty = "AllowsNull";

        /// <summary>
        /// Also listed in ColumnRowSources, so this key and that set must stay in step.
        /// </summary>
        private const string AllColumnsCatalogKey = "SYS.ALL_COLUMNS";
        private const string NameColumn = "NAME";

        /// <summary>
        /// The column sources accepted for the call's arguments: <c>SYS.COLUMNS</c> and <c>SYS.ALL_COLUMNS</c>.
        /// </summary>
        private static readonly ISet<string> ColumnRowSources = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SYS.COLUMNS",
            AllColumnsCatalogKey
        };

        protected TSqlColumnPropertyCatalogFunctionReplacer(ISystemCatalogMapper systemCatalogMapper)
            : base(systemCatalogMapper)
        {
        }

        protected override object SelectionKey => "COLUMNPROPERTY";

        /// <summary>
        /// Returns the property literal of a <c>COLUMNPROPERTY</c> call (its third argument), trailing blanks trimmed.
        /// </summary>
        protected static string GetProperty(SqlFunctionExpr node) =>
            TSqlPropertyLiteralDispatch.GetLiteral(node, 2).TrimEnd(' ');

        /// <summary>
        /// True when the call has three arguments, the first names an <c>OBJECT_ID</c> column and the second a <c>NAME</c> column, both
        /// with the same qualifier, both mapped to catalog columns of the same parent, that parent is an accepted column source, and the call is
        /// evaluated per source row.
        /// </summary>
        protected bool DescribesOneColumnRow(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // The call must carry exactly the three COLUMNPROPERTY arguments; any other count is
            // not rewritten.
            if (node.ArgumentList.Arguments.Count != 3)
            {
                return false;
            }

            var objectArgument = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0)?.Expr;
            var nameArgument = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 1)?.Expr;
            // Checks are ordered from cheap syntax tests to catalog lookups; a missing argument
            // leaves a null expression that GetSimpleName must tolerate, and then the name tests
            // fail.
            return GetSimpleName(objectArgument).Equals("OBJECT_ID", StringComparison.OrdinalIgnoreCase)
                && GetSimpleName(nameArgument).Equals(NameColumn, StringComparison.OrdinalIgnoreCase)
                && SameQualifier(objectArgument, nameArgument)
                && TryGetMappedCatalogColumn(objectArgument, ctx, out var objectSource, out _)
                && TryGetMappedCatalogColumn(nameArgument, ctx, out var nameSource, out _)
                && SameCatalogParent(objectSource, nameSource)
                && ColumnRowSources.Contains(objectSource)
                && IsEvaluatedPerSourceRow(ctx);
        }

        /// <summary>
        /// Walks the enclosing nodes outward: an enclosing aggregate call means the expression is evaluated per source row; otherwise the nearest
        /// enclosing select body decides, being per row only when it has neither a <c>GROUP BY</c> nor a <c>HAVING</c> clause.
        /// </summary>
        protected static bool IsEvaluatedPerSourceRow(TSqlToSnowContext ctx)
        {
            // The nearest decisive ancestor wins: an aggregate met before any select body means
            // per-row input, so a GROUP BY further out does not matter.
            foreach (var enclosingNode in ctx.GetParents())
            {
                if (IsAggregateCall(enclosingNode))
                {
                    return true;
                }

                if (enclosingNode is SqlSelectBody selectBody)
                {
                    // With GROUP BY or HAVING the call could be evaluated over a group rather than
                    // one catalog row, so the call is left unrewritten.
                    return selectBody.GroupByClause is null && selectBody.HavingClause is null;
                }
            }

            // No enclosing select body or aggregate means the evaluation context is unknown, so
            // the call is not rewritten.
            return false;
        }

        private static bool IsAggregateCall(object node) => node switch
        {
            SqlGeneralSetFunction => true,
            SqlCompositeFunction composite => composite.PostFunctions.All(postFunction => postFunction is SqlWithinGroup) && HasAggregateName(composite),
            SqlFunctionExpr function => HasAggregateName(function),
            _ => false
        };

        private static bool HasAggregateName(SqlFunctionExpr function) =>
            TSqlFunctionIdentity.TryGetDirectAsciiName(function, out var name) && TSqlAggregateFunctionNames.All.Contains(name);

        /// <summary>True when the two expressions name the same qualifier (including none), comparing identifier names with any delimiters stripped.</summary>
        protected static bool SameQualifier(SqlExpr? objectArgument, SqlExpr? nameArgument) =>
            string.Equals(
                CommonUtils.StripIdentifierDelimiters(GetQualifier(objectArgument)),
                CommonUtils.StripIdentifierDelimiters(GetQualifier(nameArgument)),
                StringComparison.OrdinalIgnoreCase);
    }
}
