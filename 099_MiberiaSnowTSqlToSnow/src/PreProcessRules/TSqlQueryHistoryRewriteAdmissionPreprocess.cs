/*
 * Marks SELECT bodies that read from a table mapped to INFORMATION_SCHEMA.QUERY_HISTORY with
 * whether their names can all be carried over to that target. The body's FROM clause is searched
 * first, through joins and parentheses, for such a factor. If one is found, names that are not
 * column references are gathered into a skip set: table names, aliases, function names, the INTO
 * target and variables. Every other name must either be in the mapping's column map or resolve to
 * a column of some other table, and the yes or no result is stored as a decoration on the node.
 */
#nullable disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlQueryHistoryRewriteAdmissionPreprocess : BaseSearchAstDelegate<SqlSelectBody, TSqlPreProcessContext>
    {
        /// <summary>
        /// Supplies the object and column mappings that decide both which factor is the
        /// query-history source and which columns it can carry.
        /// </summary>
        readonly ISystemCatalogMapper systemCatalogMapper;

        [ImportingConstructor]
        public TSqlQueryHistoryRewriteAdmissionPreprocess(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        protected override void EnterNodeLogic(SqlSelectBody node, TSqlPreProcessContext ctx)
        {
            // A body with no query-history source gets no decoration at all, rather than a false
            // one.
            if (TryGetQueryHistorySource(node, ctx, out var originalSymbol, out var mapping) &&
                originalSymbol != null && mapping != null)
            {
                TSqlDecorations.SetAdmitsQueryHistoryRewrite(node, ctx.ItemInstance, AdmitsRewrite(node, ctx, originalSymbol, mapping));
            }

            // Runs after the decoration is set, whether or not a source was found.
            base.EnterNodeLogic(node, ctx);
        }

        bool TryGetQueryHistorySource(SqlSelectBody selectBody, TSqlPreProcessContext ctx, out IDdlSymbol originalSymbol, out ISystemCatalogMapper.ObjectMapping mapping)
        {
            originalSymbol = null;
            mapping = null;

            // The first matching factor wins, in FROM order and, within a join, left side before
            // right.
            foreach (var factor in DirectFactors(selectBody))
            {
                var symbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(factor.TableOrQuery.GetName(NameFormat.Id));
                if (systemCatalogMapper.TryGetMapping(symbol, out var objectMapping) &&
                    objectMapping != null &&
                    string.Equals(objectMapping.TargetObject, "INFORMATION_SCHEMA.QUERY_HISTORY", StringComparison.OrdinalIgnoreCase))
                {
                    originalSymbol = symbol;
                    mapping = objectMapping;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks only this body's own FROM clause; table references that are not SqlTableReference
        /// are ignored.
        /// </summary>
        static List<SqlTableOrQueryFactor> DirectFactors(SqlSelectBody selectBody)
        {
            var factors = new List<SqlTableOrQueryFactor>();
            var tables = selectBody.FromClause?.Tables;
            if (tables == null) return factors;

            foreach (var tableReference in tables.OfType<SqlTableReference>())
                CollectFactors(tableReference, factors);
            return factors;
        }

        static void CollectFactors(SqlTableReference tableReference, List<SqlTableOrQueryFactor> factors)
        {
            // Reference kinds other than these three add no factors.
            switch (tableReference)
            {
                case SqlTableOrQueryFactor factor:
                    factors.Add(factor);
                    return;
                case SqlParenthesizedJoinedTable parenthesized:
                    CollectFactors(parenthesized.Element, factors);
                    return;
                case SqlJoinedTable joined:
                    CollectFactors(joined.TableReference, factors);
                    var join = joined.Join;
                    // The right side is followed only when the join actually holds a second table
                    // reference.
                    if (join?.TableReference2 is { HasValue: true } reference)
                        CollectFactors(reference.Value, factors);
                    return;
            }
        }

        static bool AdmitsRewrite(SqlSelectBody selectBody, TSqlPreProcessContext ctx, IDdlSymbol originalSymbol, ISystemCatalogMapper.ObjectMapping mapping)
        {
            var nonColumnReferences = NamesThatAreNotColumnReferences(selectBody);

            // Qualified names are checked first. Each one, with its parts, is then added to the
            // skip set so the second pass does not judge a part such as the COL of T.COL again as
            // a bare name.
            foreach (var name in selectBody.DescendentCompounds(false).OfType<SqlQualifiedNameExprBase>())
            {
                if (!nonColumnReferences.Contains(name) &&
                    !ColumnRefIsAdmitted(name.GetName(NameFormat.UpperCaseSimpleName), name.GetName(NameFormat.Id), ctx, originalSymbol, mapping))
                    return false;
                // Runs for skipped names too, which only re-adds nodes already in the set.
                AddCompoundAndDescendants(nonColumnReferences, name);
            }

            foreach (var name in selectBody.DescendentCompounds(false).OfType<SqlExprName>())
            {
                if (nonColumnReferences.Contains(name)) continue;
                // Asterisk selections name no single column, so they are not checked.
                if (name is ISqlSelectAllColumns {HasAsterisk: true}) continue;
                if (!ColumnRefIsAdmitted(name.GetName(NameFormat.UpperCaseSimpleName), name.GetName(NameFormat.Id), ctx, originalSymbol, mapping))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Holds node identities, not name strings, so the same spelling can be skipped in one
        /// place and checked in another.
        /// </summary>
        static HashSet<ICompound> NamesThatAreNotColumnReferences(SqlSelectBody selectBody)
        {
            var skipped = new HashSet<ICompound>();
            foreach (var factor in selectBody.DescendentCompounds(false).OfType<SqlTableOrQueryFactor>())
                AddCompoundAndDescendants(skipped, factor.TableOrQuery);
            foreach (var alias in selectBody.DescendentCompounds(false).OfType<SqlAsClause>())
                AddCompoundAndDescendants(skipped, alias);
            foreach (var function in selectBody.DescendentCompounds(false).OfType<SqlFunctionExpr>())
                AddCompoundAndDescendants(skipped, function.Name);
            var into = selectBody.IntoClause;
            if (into != null)
                AddCompoundAndDescendants(skipped, into);
            foreach (var variable in selectBody.DescendentCompounds(false).OfType<Transact.Sql.Ast.TSqlAtNameExpr>())
                skipped.Add(variable);
            return skipped;
        }

        static void AddCompoundAndDescendants(HashSet<ICompound> skipped, ICompound compound)
        {
            skipped.Add(compound);
            foreach (var descendent in compound.DescendentCompounds(false))
                skipped.Add(descendent);
        }

        static bool ColumnRefIsAdmitted(string simpleName, string fullName, TSqlPreProcessContext ctx, IDdlSymbol originalSymbol, ISystemCatalogMapper.ObjectMapping mapping)
        {
            // Names that strip to empty, or that start with "@", count as variables and never
            // block the rewrite.
            var name = CommonUtils.StripIdentifierDelimiters(simpleName);
            if (string.IsNullOrEmpty(name) || name.StartsWith("@", StringComparison.Ordinal))
                return true;
            // The lookup uses the delimiter-stripped upper-case simple name, so whether the match
            // ignores case depends on the dictionary's comparer.
            if (mapping.ColumnsMapping.ContainsKey(name))
                return true;

            // A name that is not mapped is admitted only when it resolves to a column of a
            // different table. An unresolved name rejects the rewrite, and so does an unmapped
            // column of the source itself: a column FOO of the original table missing from
            // ColumnsMapping matches both schema and object name, so the result is false.
            var immediateColumn = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(fullName);
            var immediateTable = immediateColumn?.Parent as IDdlSymbol;
            return immediateTable != null &&
                   !(string.Equals(immediateTable.SchemaName, originalSymbol.SchemaName, StringComparison.OrdinalIgnoreCase) &&
                     string.Equals(immediateTable.ObjectName, originalSymbol.ObjectName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
