/*
 * Rewrites a T-SQL select body that carries the sysindexes row-count redirect decoration, and for
 * which the planner returns a plan, into a query over INFORMATION_SCHEMA.TABLES. IsApplicable runs
 * on the source node and stores the node and its plan in the local context. NewNode then pairs the
 * translated node with that stored source. It binds each translated column to the plan's
 * projection at the same position and swaps in a new FROM, WHERE and optional ORDER BY. Any
 * mismatch returns the translated node unchanged instead of failing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Contexts;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlSysindexesRowCountRedirectReplacer :
        TSqlSingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, TSqlToSnowContext, TSqlSysindexesRowCountRedirectContext>
    {
        /// <summary>
        /// Target view name; TryReadTargetObject prefixes it with the database qualifier taken from
        /// the translated FROM, when there is one.
        /// </summary>
        private const string sysCatalogView = "INFORMATION_SCHEMA.TABLES";

        private readonly ISystemCatalogMapper systemCatalogMapper;

        [ImportingConstructor]
        public TSqlSysindexesRowCountRedirectReplacer(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        public override bool PreserveInnerComments { get => false; }

        protected override object SelectionKey { get => AnyKey; }

        protected override bool IsApplicable(
            SqlSelectBody node, TSqlToSnowContext ctx, out TSqlSysindexesRowCountRedirectContext localCtx)
        {
            localCtx = default;
            if (node is not TSqlSelectBody selectBody ||
                !TSqlDecorations.GetIsSysindexesRowCountRedirect(selectBody, ctx.ItemInstance))
            {
                return false;
            }

            // The resolver lambda lets the planner look up DDL symbols by object name; a null plan
            // means the select does not fit the redirect pattern.
            var plan = TSqlSysindexesRowCountRedirectPlanner.TryPlan(
                selectBody,
                systemCatalogMapper,
                objectName => ctx.SymbolResolver.GetSymbol<IDdlSymbol>(objectName));
            if (plan is null)
            {
                return false;
            }

            // The source node is kept because NewNode resolves symbols from the original table
            // names, which the translated FROM clause may have renamed.
            localCtx.Source = selectBody;
            localCtx.Plan = plan;
            return true;
        }

        protected override SqlSelectBody NewNode(
            SqlSelectBody node, TSqlToSnowContext ctx, ref TSqlSysindexesRowCountRedirectContext localCtx)
        {
            var plan = localCtx.Plan;

            // Leave unchanged when the select list no longer matches the planner's
            // projection contract; the unmodified node is still valid SQL.
            if (node.Columns.Count != plan.Projections.Count ||
                !TryReadTargetObject(localCtx.Source.FromClause, node.FromClause, ctx, out var targetObject))
            {
                return node;
            }

            // Projections are positional: translated column i must bind to plan projection i, and
            // the first failed binding abandons the whole rewrite.
            var rewrittenColumns = new List<SqlExpr>(plan.Projections.Count);
            for (var index = 0; index < plan.Projections.Count; index++)
            {
                if (!TryBindProjection(node.Columns[index], plan.Projections[index], out var bound))
                {
                    return node;
                }

                rewrittenColumns.Add(bound);
            }

            var fromClause = Sql.FromClause(
                true,
                new Sequence<SqlFromElement, SqlComma>(
                    Sql.TableOrQueryFactor(Sql.SimpleName(targetObject))));
            SqlOrderBy orderBy = null;
            if (plan.OrderByValues.Count > 0)
                orderBy = Sql.OrderBy(new Sequence<SqlOrderByValue, SqlComma>(plan.OrderByValues));

            // Starts from TABLE_TYPE = 'BASE TABLE' and wraps the plan predicates around it from
            // last to first, so predicates P0, P1 give P0 AND (P1 AND base), keeping plan order
            // from left to right.
            SqlExpr filter = Sql.Eql(Sql.SingleNameExpr("TABLE_TYPE"), Sql.LiteralExpr(Sql.Literal("BASE TABLE")));
            for (var index = plan.Predicates.Count - 1; index >= 0; index--)
            {
                filter = Sql.And(plan.Predicates[index], filter);
            }
            return node.Copy(
                null,
                new Sequence<SqlExpr, SqlComma>(rewrittenColumns),
                Sql.SelectBodySequence(fromClause, Sql.WhereClause(filter), orderBy),
                ctx);
        }

        /// <summary>
        /// Tables are paired by position. Each source table must resolve through the mapper to a
        /// view, and the translated name must be that view or qualifier.view. All qualifiers must
        /// agree ignoring case, so mixing a qualified and an unqualified table fails because ""
        /// differs from "DB".
        /// </summary>
        private bool TryReadTargetObject(
            SqlFromClause sourceFrom, SqlFromClause translatedFrom, TSqlToSnowContext ctx, out string targetObject)
        {
            // Preset to the bare view even on failure paths; NewNode only reads it after a true
            // result.
            targetObject = sysCatalogView;
            if (sourceFrom is null || translatedFrom is null || sourceFrom.Tables.Count != translatedFrom.Tables.Count)
                return false;

            string qualifier = null;
            for (var index = 0; index < sourceFrom.Tables.Count; index++)
            {
                if (sourceFrom.Tables[index] is not SqlTableOrQueryFactor sourceFactor ||
                    translatedFrom.Tables[index] is not SqlTableOrQueryFactor translatedFactor ||
                    !systemCatalogMapper.TryToMapTable(
                        ctx.SymbolResolver.GetSymbol<IDdlSymbol>(
                            sourceFactor.TableOrQuery.GetName(NameFormat.WithQuotes)),
                        out var mappedView) ||
                    !TryReadQualifier(
                        translatedFactor.TableOrQuery.GetName(NameFormat.WithQuotes), mappedView, out var part) ||
                    (qualifier is not null && !qualifier.Equals(part, StringComparison.OrdinalIgnoreCase)))
                {
                    return false;
                }

                qualifier = part;
            }

            if (!string.IsNullOrEmpty(qualifier))
                targetObject = $"{qualifier}.{sysCatalogView}";
            return true;
        }

        /// <summary>
        /// For mapped view V, "V" gives an empty qualifier and true, and "a.b.V" gives "a.b". ".V"
        /// fails because the qualifier would be empty, and any other ending fails as well.
        /// </summary>
        private static bool TryReadQualifier(string translatedName, string mappedView, out string qualifier)
        {
            qualifier = string.Empty;
            if (translatedName.Equals(mappedView, StringComparison.OrdinalIgnoreCase))
                return true;

            var suffix = "." + mappedView;
            if (!translatedName.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                return false;

            qualifier = translatedName[..^suffix.Length];
            return qualifier.Length > 0;
        }

        /// <summary>
        /// Strips an alias from the translated column and requires alias presence to match the
        /// plan. It then rebuilds the column as a reference to the plan's target column, cast when
        /// the plan says so. Precedence is translated alias, then fallback alias, then no alias.
        /// </summary>
        private static bool TryBindProjection(
            SqlExpr translated, TSqlSysindexesRowCountRedirectPlan.Projection projection, out SqlExpr bound)
        {
            bound = translated;

            SqlAsClause alias = null;
            var current = translated;
            if (translated is SqlExprAlias aliased && aliased.Alias.HasValue)
            {
                alias = aliased.Alias.Value;
                current = aliased.Expr;
            }

            if (projection.HasAlias != (alias is not null))
                return false;

            var projectionExpr = (SqlExpr)Sql.SingleNameExpr(projection.TargetColumn);

            if (projection.IsCast)
            {
                if (current.UnwrapParentheses() is not SqlCastSpecification cast ||
                    cast.CastOperand is not SqlCastOperand castOperand ||
                    !castOperand.Operand.HasValue1 ||
                    !ReadsThrough(castOperand.Operand.Value1, projection.Correlation))
                {
                    return false;
                }

                // The rebuilt cast reuses the translated target type, so only the operand changes.
                projectionExpr = Sql.CastSpecification(
                    Sql.CastOperand((SqlExpr)projectionExpr), cast.Target);
            }
            else if (!ReadsThrough(current, projection.Correlation))
            {
                // The planner matched the pattern on the parser tree; a translation
                // that no longer reads the source object is not one to redirect.
                return false;
            }

            if (alias is not null)
            {
                bound = Sql.ExprAlias(projectionExpr, alias);
            }
            else if (projection.FallbackAlias is not null)
            {
                // The fallback alias keeps the result column named after the source column.
                bound = Sql.ExprAlias(projectionExpr, Sql.AsClause(
                    SourceColumnAlias(projection.FallbackAlias), true));
            }
            else
            {
                bound = projectionExpr;
            }

            return true;
        }

        private static SqlSimpleName SourceColumnAlias(string column)
        {
            // SQL Server results are addressed by column name, while SnowFlake folds
            // unquoted names to upper case and would emit a different result column.
            if (TSqlToSnowNameTransformer.IsAnyReservedKeyword(column))
                return Sql.SimpleName(Sql.Ident($"\"{column.ToUpperInvariant()}\""));

            return Sql.SimpleName(Sql.Ident(column));
        }

        /// <summary>
        /// Looks through parentheses and one colon-less argument wrapper. It is true only for a
        /// qualified name whose left part, with delimiters stripped, matches the correlation
        /// ignoring case, so [t].col matches "T" while a bare col never does.
        /// </summary>
        private static bool ReadsThrough(SqlExpr expr, string correlation)
        {
            var unwrapped = expr.UnwrapParentheses();
            if (unwrapped is SqlArgument argument && !argument.Colon.HasValue && argument.Expr is not null)
                unwrapped = argument.Expr.UnwrapParentheses();

            return unwrapped is SqlQualifiedNameExprBase qualified &&
                CommonUtils.StripIdentifierDelimiters(qualified.GetLeftPart().GetName(NameFormat.WithQuotes))
                    .Equals(correlation, StringComparison.OrdinalIgnoreCase);
        }
    }
}
