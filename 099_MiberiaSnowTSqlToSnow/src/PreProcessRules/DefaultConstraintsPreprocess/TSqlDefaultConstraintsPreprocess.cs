/*
 * Finds SELECT bodies whose first FROM table is sys.default_constraints. Through the sys-table
 * base class, it tracks how deeply the walk is inside such queries and decorates matching nodes.
 * The context counters QueryWithSysDefaultConstraintsLevel and
 * QueryNestedInsideSysDefaultConstraintsLevel are read by
 * TSqlDefaultConstraintsConditionalPreprocess. Enter and exit hooks must stay paired so both
 * levels return to zero.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.DefaultConstraintsPreprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlDefaultConstraintsPreprocess : TSqlSysTableSelectBodyPreprocessBase
    {
        private const string SysDefaultConstraintsName = "sys.default_constraints";

        /// <summary>
        /// Returns false when there is no FROM clause, when it has a parse error, or when its first
        /// table is not a table-or-query factor. Only the first table is checked, so
        /// sys.default_constraints appearing later in the list does not match.
        /// </summary>
        protected override bool IsApplicableNodeType(SqlSelectBody node, TSqlPreProcessContext ctx)
        {
            if (node.FromClause is not { IsError: false } ||
                node.FromClause.Tables.FirstOrDefault() is not SqlTableOrQueryFactor queryFactor)
            {
                return false;
            }

            // The comparison ignores case, so SYS.Default_Constraints matches. The name must still
            // equal the two-part string, so a bare default_constraints does not.
            var queryFactorName = queryFactor.TableOrQuery.GetName(NameFormat.Original);
            return queryFactorName is not null
                   && queryFactorName.Equals(SysDefaultConstraintsName, StringComparison.OrdinalIgnoreCase);
        }

        protected override void EnterQuery(TSqlPreProcessContext ctx) => ctx.QueryWithSysDefaultConstraintsLevel++;

        protected override void ExitQuery(TSqlPreProcessContext ctx) => ctx.QueryWithSysDefaultConstraintsLevel--;

        /// <summary>
        /// Nested levels are counted only while already inside a sys.default_constraints query, so
        /// subqueries elsewhere leave the counter alone.
        /// </summary>
        protected override void EnterNestedQuery(TSqlPreProcessContext ctx)
        {
            if (ctx.QueryWithSysDefaultConstraintsLevel > 0)
            {
                ctx.QueryNestedInsideSysDefaultConstraintsLevel++;
            }
        }

        protected override void ExitNestedQuery(TSqlPreProcessContext ctx)
        {
            if (ctx.QueryWithSysDefaultConstraintsLevel > 0)
            {
                ctx.QueryNestedInsideSysDefaultConstraintsLevel--;
            }
        }

        protected override void SetDecoration(ICompound node, IDecorable instance)
        {
            TSqlDecorations.SetSysTableDefaultConstraints(node, instance);
        }
    }
}
