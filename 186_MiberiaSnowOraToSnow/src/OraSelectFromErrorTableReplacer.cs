/*
 * Converts a SELECT over an Oracle error logging object into a query over a Snowflake error table
 * function. IsApplicable relies on a decoration set earlier on the node. ReplaceNode then finds
 * the first qualifying factor in the FROM clause, checks the pending registry, swaps the factor
 * for the function call, rewrites each projected column and rebuilds the body around the original
 * WHERE clause. The CurrentSelect and NLSSORT flag stacks in the context are pushed before
 * children are visited and popped afterwards, so the two hooks must stay paired.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.OraToSnow.Tables;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Rewrites SELECT statements whose FROM clause references an Oracle
    /// ERR$_ error logging object into a query over the equivalent Snowflake
    /// error table function, mapping the ORA_ERR* columns onto its output.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSelectFromErrorTableReplacer : OraSingleReplaceAstDelegate<OraSelectBody, SqlSelectBody, OraToSnowContext>
    {
        /// <summary>
        /// Maps a resolved object name, with its DDL symbol, to a base table name; a successful
        /// lookup with a non-null base name is what marks a FROM factor as the one to replace.
        /// </summary>
        private readonly ErrorTableNamesRegistry errorTableRegistry;
        /// <summary>
        /// Answers, per error table name, HasLogErrorsRef, IsViewCandidate and IsInsertOnlyWriter;
        /// ReplaceNode rewrites a name only when the first is true and the other two are false.
        /// </summary>
        private readonly OraErrorTablePendingRegistry pendingRegistry;

        /// <summary>
        /// Initializes a new instance of the <see cref="OraSelectFromErrorTableReplacer"/> class.
        /// </summary>
        /// <param name="errorTableRegistry">Registry of error table base tables.</param>
        /// <param name="pendingRegistry">Registry of SELECT-converted ERR$_ object names.</param>
        [ImportingConstructor]
        public OraSelectFromErrorTableReplacer(ErrorTableNamesRegistry errorTableRegistry, OraErrorTablePendingRegistry pendingRegistry)
        {
            this.errorTableRegistry = errorTableRegistry;
            this.pendingRegistry = pendingRegistry;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        /// <summary>
        /// Applies only where an earlier decoration marked this SELECT as reading from an error
        /// table; ReplaceNode can still decline after a closer look.
        /// </summary>
        protected override bool IsApplicable(OraSelectBody node, OraToSnowContext ctx)
        {
            return Decorations.GetDecorationSelectsFromErrorTable(node, ctx.ItemInstance);
        }

        /// <summary>
        /// Pushes this SELECT and a false NLSSORT flag before the base hook runs, so children see
        /// this node as the current select with NLSSORT conversion off; AfterChildren pops both.
        /// </summary>
        protected override void BeforeChildren(OraSelectBody node, OraToSnowContext ctx)
        {
            ctx.CurrentSelect?.Push(node);
            ctx.ShouldNlssortBeConverted?.Push(false);
            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(OraSelectBody node, OraToSnowContext ctx)
        {
            ctx.CurrentSelect?.Pop();
            ctx.ShouldNlssortBeConvertedPop();
        }

        /// <summary>
        /// Returns false with a null result when no FROM factor resolves to an error table base, or
        /// when the registry rules the name out. Otherwise it copies the node with the new FROM
        /// clause, mapped columns and rebuilt clauses, then removes the name from the
        /// missing-object sets.
        /// </summary>
        protected override bool ReplaceNode(OraSelectBody node, OraToSnowContext ctx, out SqlSelectBody result)
        {
            result = null;

            // Locate the ERR$_ factor in the FROM clause and resolve its base table name.
            if (!TryFindErrorTableFactor(node.FromClause, ctx, out var errorFactor, out var baseName, out var errorTableName, out var alias))
                return false;

            // Registry confirms this ERR$_T_ object was SELECT-converted and is not a CREATE VIEW candidate or implicit INSERT-only objects
            // (both are handled by other replacers).
            if (!pendingRegistry.HasLogErrorsRef(errorTableName) || pendingRegistry.IsViewCandidate(errorTableName) || pendingRegistry.IsInsertOnlyWriter(errorTableName))
                return false;

            // Built from the base table name, not the ERR$_ name; the factor's alias, which may be
            // null, is passed along.
            var errorTableTvf = ErrorTableSelectUtils.BuildErrorTableFunction(baseName, alias);

            // Replace the ERR$_ factor with the error table function in the FROM clause.
            var newFromClause = BuildNewFromClause(node.FromClause, errorFactor, errorTableTvf, ctx);

            // Map each Oracle ORA_ERR* column to a Snowflake ERRLOG reference.
            var corrLabel = alias is not null
                ? CommonUtils.StripIdentifierDelimiters(
                    alias.CorrelationName.Value?.GetName(NameFormat.Normal) ?? string.Empty)
                : null;
            // corrLabel is null when there is no alias, otherwise the delimiter-stripped
            // correlation name; MapColumn uses it to decide which qualified columns belong to the
            // error table.
            var newColumns = MapColumns(node.Columns, corrLabel, ctx);

            // The original WHERE clause is passed unchanged, with the rebuilt FROM clause in place
            // of the old one.
            var newBodyClauses = OraSelectBodyReplacer.CreateSelectBodyClauses(node, ctx, newFromClause, node.WhereClause);

            result = node.Copy(null, newColumns, newBodyClauses, ctx);
            // Runs only after a successful rewrite, so the replaced ERR$_ name is no longer listed
            // as a missing object on any enclosing node.
            RemoveFromMissingObjects(errorTableName, ctx);
            return true;
        }

        /// <summary>
        /// Walks every parent in the context and removes from each one's missing-object set, where
        /// that set exists, every name equal to errorTableName once delimiters are stripped,
        /// ignoring case; for example ERR$_EMP matches err$_emp.
        /// </summary>
        private static void RemoveFromMissingObjects(string errorTableName, OraToSnowContext ctx)
        {
            foreach (var parent in ctx.GetParents())
            {
                Decorations.GetMissingObjects(parent, ctx.ItemInstance)?.RemoveWhere(
                    missingName => CommonUtils.StripIdentifierDelimiters(missingName).Equals(errorTableName, StringComparison.OrdinalIgnoreCase));
            }
        }

        // ── FROM-clause discovery ────────────────────────────────────────────────

        private bool TryFindErrorTableFactor(SqlFromClause fromClause, OraToSnowContext ctx,
            out SqlTableOrQueryFactor errorFactor, out string baseName, out string errorTableName, out SqlAsCorrelationName alias)
        {
            errorFactor = null;
            baseName = string.Empty;
            errorTableName = string.Empty;
            alias = null;

            // A FROM clause with no table list yields no match and leaves all out values at their
            // defaults.
            if (fromClause.Tables is null) return false;

            foreach (var element in fromClause.Tables)
            {
                // Elements are searched in order and the first match wins, so at most one error
                // table factor per SELECT is replaced.
                if (TryFindFactorInElement(element, ctx, out errorFactor, out baseName, out errorTableName, out alias))
                    return true;
            }

            return false;
        }

        private bool TryFindFactorInElement(SqlFromElement element, OraToSnowContext ctx,
            out SqlTableOrQueryFactor errorFactor, out string baseName, out string errorTableName, out SqlAsCorrelationName alias)
        {
            errorFactor = null;
            baseName = string.Empty;
            errorTableName = string.Empty;
            alias = null;

            // Handles a plain factor and, recursively, both sides of a join; any other element
            // kind reports no match with the out values reset.
            switch (element)
            {
                case SqlTableOrQueryFactor factor:
                    if (factor.TableOrQuery is null) break;
                    var objName = CommonUtils.StripIdentifierDelimiters(
                        factor.TableOrQuery.GetName(NameFormat.Normal) ?? string.Empty);

                    // The symbol lookup is skipped for an empty name, and the symbol can be null,
                    // for instance when the context has no symbol resolver; TryGetBaseTable
                    // receives both the symbol and the stripped name.
                    var sym = string.IsNullOrEmpty(objName) ? null 
                        : ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(objName);                    
                    if (!string.IsNullOrEmpty(objName) && errorTableRegistry.TryGetBaseTable(sym, objName, out var bn) && bn is not null)
                    {
                        errorFactor = factor;
                        baseName = bn;
                        errorTableName = objName;
                        // Only an AS-style correlation option counts as the alias; without one,
                        // alias stays null.
                        alias = factor.HasOptionType<SqlAsCorrelationName>()
                            ? factor.GetOption<SqlAsCorrelationName>() : null;
                        return true;
                    }
                    break;

                // The join's left reference is searched first, then its optional second reference.
                case SqlJoinedTable joined:
                    if (TryFindFactorInElement(joined.TableReference, ctx, out errorFactor, out baseName, out errorTableName, out alias))
                        return true;
                    if (joined.Join.TableReference2.HasValue &&
                        TryFindFactorInElement(joined.Join.TableReference2.Value, ctx, out errorFactor, out baseName, out errorTableName, out alias))
                        return true;
                    break;
            }

            return false;
        }

        // ── FROM clause construction ─────────────────────────────────────────────

        private SqlFromClause BuildNewFromClause(SqlFromClause original, SqlTableOrQueryFactor errorFactor, SqlTableValuedFunctionCall errorTableTvf, OraToSnowContext ctx)
        {
            // Single-element FROM: just return the function call directly as the whole clause.
            if (original.Tables is { Count: 1 } && original.Tables.First() == errorFactor)
            {
                // When the error factor is the FROM clause's only element, the new clause holds
                // just the function call.
                return Sql.FromClause(true,
                    Sequence.Create<SqlFromElement, SqlComma>(new List<SqlFromElement> { errorTableTvf }));
            }

            // Multi-element FROM: replace only the ERR$_ factor element.
            var newElements = original.Tables.Select(e =>
                ReplaceInElement(e, errorFactor, errorTableTvf, ctx)).ToList();

            // Otherwise each top-level element goes through ReplaceInElement, and elements that do
            // not contain the factor are kept as they are.
            return Sql.FromClause(true,
                Sequence.Create<SqlFromElement, SqlComma>(newElements));
        }

        private SqlFromElement ReplaceInElement(SqlFromElement element, SqlTableOrQueryFactor target, SqlTableValuedFunctionCall replacement, OraToSnowContext ctx)
        {
            if (element == target)
                return replacement;

            if (element is SqlJoinedTable joined)
            {
                // Recurses into the join's first table reference only, casts the result back to
                // SqlTableReference and copies the join around it.
                var newTableRef = (SqlTableReference)ReplaceInElement(joined.TableReference, target, replacement, ctx);
                return joined.Copy(newTableRef, null, ctx);
            }

            return element;
        }

        // ── Column mapping ───────────────────────────────────────────────────────

        private Sequence<SqlExpr, SqlComma> MapColumns(Sequence<SqlExpr, SqlComma> columns, string errorTableAlias, OraToSnowContext ctx)
        {
            // Each column is mapped independently, and the output keeps the input order.
            var mapped = new List<SqlExpr>();
            foreach (var col in columns)
                mapped.Add(MapColumn(col, errorTableAlias, ctx));
            return Sequence.Create<SqlExpr, SqlComma>(mapped);
        }

        private SqlExpr MapColumn(SqlExpr col, string errorTableAlias, OraToSnowContext ctx)
        {
            // Expressions that are not names give an empty name and are returned unchanged below.
            var rawName = (col as ISqlName)?.GetName(NameFormat.Source) ?? string.Empty;
            var name    = CommonUtils.StripIdentifierDelimiters(rawName);

            if (string.IsNullOrEmpty(name))
                return col;

            // Splits at the last dot: for E.EMP_ID, colName is EMP_ID and qualifierRaw is E; for a
            // bare EMP_ID, qualifierRaw is null.
            var dotIdx       = name.LastIndexOf('.');
            var colName      = dotIdx >= 0 ? name.Substring(dotIdx + 1) : name;
            var qualifierRaw = dotIdx >= 0 ? name.Substring(0, dotIdx)  : null;

            // A column whose qualifier differs from the error table's correlation label, compared
            // ignoring case, is kept as is; when there is no label, any qualifier passes this
            // check.
            if (!string.IsNullOrEmpty(qualifierRaw) &&
                !string.IsNullOrEmpty(errorTableAlias) &&
                !string.Equals(qualifierRaw, errorTableAlias, StringComparison.OrdinalIgnoreCase))
                return col;

            // Star projections are left as written.
            if (colName == "*")
                return col;

            // Map ORA_ERRxx_* → Snowflake top-level DML result column.
            if (OraErrorTableDetector.OraErrColumnToTopLevelField.TryGetValue(colName, out var topLevelCol))
                return ErrorTableSelectUtils.BuildErrColumnTopLevelAlias(colName, topLevelCol);

            // Map ORA_ERR_* → Snowflake METADATA object field alias.
            if (OraErrorTableDetector.OraErrColumnToMetadataField.TryGetValue(colName, out var metaField))
                return ErrorTableSelectUtils.BuildErrColumnMetadataAlias(colName, metaField);

            // Remaining ORA_ERR* columns have no mapping: flag them with an EWI.
            if (OraErrorTableDetector.OraErrColumns.Contains(colName))
            {
                // A recognised ORA_ERR column found in neither map keeps its expression, and the
                // EWI comment is attached to its right.
                var comment = EwiProcessor.ProcessEWI(col, ctx, Issues.IssueName.UnsignedExternalTableColumn, colName);
                return col.ApplyBlockCommentToSqlNodeRight(comment);
            }

            // Regular column (qualified with the ERR$_ correlation name or bare).
            SqlExpr qualifierExpr = null;
            // The qualifier becomes a single name expression for the payload builder; for a bare
            // column it stays null.
            if (!string.IsNullOrEmpty(qualifierRaw))
                qualifierExpr = Sql.SingleNameExpr((SqlIdent)qualifierRaw);

            // Keep the original last name segment as the output alias.
            var seg = rawName[(rawName.LastIndexOf('.') + 1)..]; // last segment, possibly quoted
            // seg comes from the raw name, so its quoting survives: for the raw name e."Emp_Id",
            // seg is "Emp_Id" and isQuoted is true.
            var isQuoted = seg.StartsWith('"');
            var result = new OraErrorTableColumn(colName, isQuoted);
            // The payload expression is aliased with seg, so the result column keeps the name the
            // Oracle query exposed.
            return Sql.ExprAlias(
                OraErrorTableProjectionBuilder.BuildPayload(result, qualifierExpr),
                Sql.AsClause(Sql.SimpleName((SqlIdent)seg), true));
        }
    }
}
