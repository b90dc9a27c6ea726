using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToSSOpenCursorReplacer : TdMultiReplaceAstDelegate<TdStat, SqlStat, T12ToSnowReplacerContext>
    {
        private const string PendingVariableMarkers = "PREPARE STATEMENT WITH VARIABLE MARKERS";

        public override PriorityLevel SCPriority => PriorityLevel.taskBTeq + 10;
        protected override bool IsApplicable(TdStat node, T12ToSnowReplacerContext context)
        {
            return context.ShouldMigrateToSnowScript
                   &&
                   node.Stat is SqlOpenStatement;
        }
        protected override SqlStat[] NewNodes(TdStat node, T12ToSnowReplacerContext ctx)
        {
            // Prefer the original OPEN statement to resolve the cursor name
            var stat = (SqlOpenStatement)node.Stat;
            var openStat = stat;
            // When the context carries the pre-transformation OPEN, its cursor name is used for
            // lookups, while USING and the rest still come from the current node.
            var originalOpen = ctx.OriginalNode is TdStat originalTdStat ? originalTdStat.Stat as SqlOpenStatement : null;
            if (originalOpen != null)
                openStat = originalOpen;
            var trueCursorName = NamingUtils.GetNonTopLevelObjectName(openStat.CursorName);

            // Check if this is PREPARE WITH QUERY pattern (OPEN cursor without USING)
            if (!stat.Using.HasValue &&
                ctx.CursorPrepareWithQueryNames.TryGetValue(trueCursorName, out var queryName) &&
                ctx.LocalPreparedCursorStatements.Contains(queryName))
            {
                // Generate EXECUTE IMMEDIATE <query_name>_prepared_sql
                // Unique cursor allows same statement opened multiple times
                var sqlVarName = Sql.SingleNameExpr(queryName + "_prepared_sql");
                var executeImmediateStat = Sql.Execute(
                    Sql.ExecuteImmediate(),
                    Sql.ExecuteBodyExpr(sqlVarName, null));

                // Name of the prepared query used as the cursor source
                var preparedCursorIdentSimpleName = Sql.SimpleName(queryName);

                // Find the next unique cursor number for this query and register it
                string uniqueCursorName;
                // Keep drawing names until one is not already in PreparedCursorIdentifiers; the
                // name is only accepted once Add succeeds, so each prepared-query OPEN gets its
                // own cursor variable even if the generator repeats a name.
                do { uniqueCursorName = ctx.GetNextPreparedCursorName(queryName); }
                while (!ctx.PreparedCursorIdentifiers.Add(uniqueCursorName));
                // Records which unique cursor this OPEN produced, keyed by the resolved cursor
                // name; a later OPEN of the same cursor overwrites the entry.
                ctx.OpenedPreparedCursorNames[trueCursorName] = uniqueCursorName;
                var dynamicCursorVarName = Sql.SimpleName(uniqueCursorName);

                // Build assignment: cursor_name := (EXECUTE IMMEDIATE <sql_target>)
                var subQueryExecuteImmediateStat = Sf.AssignStat(dynamicCursorVarName, Sql.SubQuery(executeImmediateStat, true, true));

                // Create unique cursor declaration so the same statement can be opened multiple times
                var cursorDeclaration = Sf.CursorDeclaration(
                    dynamicCursorVarName,
                    Sql.CursorSetQueryOrName(preparedCursorIdentSimpleName),
                    null);

                var inlineCursorDeclarationStat = Sf.InlineDeclaration(cursorDeclaration);

                // OPEN cursor_name
                var openCursorStat = Sql.OpenStatement(dynamicCursorVarName, null);

                // Order matters: the assignment runs the prepared SQL, the declaration binds the
                // new cursor to the query name, and only then can it be opened.
                return
                [
                    Sf.Stat(subQueryExecuteImmediateStat, true),
                    Sf.Stat(inlineCursorDeclarationStat, true),
                    Sf.Stat(openCursorStat, true)
                ];
            }
            else
            {
                // Regular OPEN with optional USING clause
                var nonRoleCatalogCursorName = trueCursorName;
                // Outside an anonymous block, a cursor registered for the PREPARE-with-query
                // pattern is opened under the current scoped prepare cursor name instead of its
                // own.
                if (ctx.CursorPrepareWithQueryNames.ContainsKey(nonRoleCatalogCursorName)
                    && !ctx.IsPreparePatternInsideAnonymousBlock
                    && !string.IsNullOrEmpty(ctx.CurrentPrepareCursorNameScoped))
                {
                    nonRoleCatalogCursorName = NamingUtils.GetNonTopLevelObjectName(
                        Sql.SimpleName(Sql.Ident(ctx.CurrentPrepareCursorNameScoped)));
                }

                var usingItems = new List<ISqlUsingItem>();

                // Add existing USING arguments if any
                if (stat.Using.HasValue)
                {
                    usingItems.AddRange(stat.Using.Value.Arguments.ToList());
                }

                // Add the temporary result table only when multiple returnable cursors and dynamic result sets exist
                if (ctx.CursorsWithReturnInformation.HasMultipleReturnableCursors && ctx.NumberOfDynamicResultSets > 1)
                {
                    // The temporary result table is passed as the last USING argument ahead of any
                    // bound variables; its name is "tbl_" plus the cursor name, e.g. cursor C1
                    // gives tbl_C1.
                    usingItems.Add(Sql.UsingItem(Sql.SingleNameExpr("tbl_" + nonRoleCatalogCursorName)));
                }

                // Append binding expressions to the USING clause
                // Do this BEFORE creating SqlUsing so bindings are included in the output
                usingItems = AddBindingParameters(usingItems, ctx, nonRoleCatalogCursorName);

                SqlUsing? usingstatement = null;
                if (usingItems.Count > 0)
                {
                    // With no USING items the OPEN is emitted without a USING clause at all.
                    usingstatement = Sql.Using(true, (Sequence<ISqlUsingItem, SqlComma>)usingItems, true);
                }

                // When the PREPARE-with-query parameters were already loaded (applied in DECLARE),
                // suppress the USING here so the cursor scope's own parameters aren't double-applied.
                // When PREPARE-with-query was registered but no params were applied in DECLARE, comment out.
                if (usingItems.Count > 0 && ctx.CurrentPrepareCursorNameScoped.Equals(nonRoleCatalogCursorName))
                {
                    // Determine which query name was applied (check original name first, then the others)
                    string? appliedQueryName = null;
                    // The query registered for this cursor's own name is checked first; otherwise
                    // the first registered query with applied parameters is taken, which depends
                    // on dictionary enumeration order.
                    if (ctx.CursorPrepareWithQueryNames.TryGetValue(trueCursorName, out var originalQueryName)
                        && ctx.PreparePatternUsingAppliedFor.Contains(originalQueryName))
                    {
                        appliedQueryName = originalQueryName;
                    }
                    else
                    {
                        foreach (var kvp in ctx.CursorPrepareWithQueryNames)
                        {
                            if (ctx.PreparePatternUsingAppliedFor.Contains(kvp.Value))
                            {
                                appliedQueryName = kvp.Value;
                                break;
                            }
                        }
                    }

                    if (appliedQueryName != null)
                    {
                        // Params were already loaded into the SNOW cursor via USING — suppress duplicate
                        usingstatement = null;
                        // Removing the entry means the suppression happens once per applied query;
                        // a later OPEN of the same query keeps its USING.
                        ctx.PreparePatternUsingAppliedFor.Remove(appliedQueryName);
                    }
                    else if (usingstatement != null)
                    {
                        // PREPARE-with-query was available (registered) but params weren't loaded in DECLARE — comment out
                        EwiProcessor.AddEwiDecoration(usingstatement, ctx, IssueName.OpenCursorUsingClause, default(CommentPos), PendingVariableMarkers);
                        // The USING is kept in the output but commented out with a warning, so the
                        // OPEN runs without arguments.
                        PrettyPrinter.CommentOut(ctx.ItemInstance, usingstatement);
                    }
                }

                var stats = new List<SqlStat>();

                // Role-catalog cursors need the SHOW ROLES statement to run before the OPEN so the
                // cursor has data to read.
                if (ctx.CursorsWithReturnInformation.IsRoleCatalogCursor(trueCursorName))
                    stats.Add(TdRoleCatalogShowRoles.BuildShowRolesStatement());

                stats.Add(
                    Sf.Stat(
                        Sql.OpenStatement(
                        Sql.SimpleName(nonRoleCatalogCursorName),
                        usingstatement),
                        true)
                );

                // Executes the cursor and adds the result
                if (ctx.CursorsWithReturnInformation.HasMultipleReturnableCursors && ctx.NumberOfDynamicResultSets > 1)
                {
                    // Mirrors the tbl_ USING argument added above under the same condition,
                    // appending that table after the cursor has been opened.
                    stats.Add(SqlReturnResultsetsEmitter.EmitTemporalTableArrayAppend("tbl_" + nonRoleCatalogCursorName));
                }

                return stats.ToArray();
            }
        }

        /// <summary>
        /// Mutates and returns the same list; when the cursor has no bound variables it is returned
        /// unchanged.
        /// </summary>
        private List<ISqlUsingItem> AddBindingParameters(List<ISqlUsingItem> usingList, T12ToSnowReplacerContext ctx, string cursorName)
        {
            if (!ctx.BindedVariablesForOpenCursor.ContainsKey(cursorName))
                return usingList;

            var variables = ctx.BindedVariablesForOpenCursor[cursorName];
            foreach (var variable in variables)
            {
                usingList.Add(Sql.UsingItem(variable));
            }

            return usingList;
        }
    }
}
