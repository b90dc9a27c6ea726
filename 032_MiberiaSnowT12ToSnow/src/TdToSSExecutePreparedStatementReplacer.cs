/*
 * Converts executions of prepared statements into EXECUTE IMMEDIATE on the converted variable name
 * recorded for the enclosing procedure. IsApplicable does all the checks: it requires a named
 * execute body whose name expression is not a plain SqlName. It then recovers the name from the
 * source through the file locator and requires a mapping for it. It passes the mapped name to
 * ReplaceTopLevel through the local context, so the rewrite only builds the new statement and adds
 * dynamic SQL warnings when a helper was imported.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.T12Data.Sql.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Converter for Execute Prepared Statement
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdToSSExecutePreparedStatementReplacer : TopLevelUnitReplaceAstDelegate<SqlExecute, SqlQuery, T12ToSnowReplacerContext, TdPreparedExecuteLocalCtx>
    {
        private readonly ITdDynamicSqlUsagesHelper tdDynamicSqlUsagesHelper;

        [ImportingConstructor]
        public TdToSSExecutePreparedStatementReplacer(
            [Import(AllowDefault = true)]ITdDynamicSqlUsagesHelper tdDynamicSqlUsagesHelper = null)
        {
            this.tdDynamicSqlUsagesHelper = tdDynamicSqlUsagesHelper;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(
            SqlExecute node, T12ToSnowReplacerContext context, out TdPreparedExecuteLocalCtx localCtx)
        {
            // Assigned first because every false return must still set the out parameter.
            localCtx = default;
            if (node.ExecuteBody is not SqlExecuteBodyName { Name: var nameExpr } body
                || !context.ShouldMigrateToSnowScript
                )
            {
                return false;
            }

            // Plain SqlName bodies are rejected; only other name expression kinds go on to
            // grafted-name recovery.
            if (nameExpr is SqlName)
            {
                return false;
            }

            string name = SqlAstUtils.RecoverGraftedExecuteName(body, context.CurrentFileLocator) ?? string.Empty;
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            // Applicability depends on a mapping existing, so unmapped prepared executions are
            // left untouched by this replacer.
            string convName = GetMappedPreparedDynamicSql(context, name);
            if (string.IsNullOrEmpty(convName))
            {
                return false;
            }

            // Carrying the converted name in localCtx means ReplaceTopLevel never repeats the
            // lookup.
            localCtx = new TdPreparedExecuteLocalCtx { Source = convName };

            return true;
        }

        protected override bool ReplaceTopLevel(SqlExecute node, T12ToSnowReplacerContext ctx, ref TdPreparedExecuteLocalCtx localCtx, out SqlQuery result)
        {
            var execImmediate = Sql.ExecuteImmediate();
            result = Sql.Execute(execImmediate, Sql.ExecuteBodyName(Sql.SingleNameExpr(localCtx.Source)));

            tdDynamicSqlUsagesHelper?.AddWarning((ICompound)ctx.OriginalNode, result, ctx);

            return true;
        }

        /// <summary>
        /// Returns the converted name of the first case-insensitive match in the enclosing
        /// procedure's mapping list. For example, "STMT1" matches ("stmt1", "sql_var") and yields
        /// sql_var. It returns an empty string when there is no list or no match.
        /// </summary>
        private string GetMappedPreparedDynamicSql(T12ToSnowReplacerContext ctx, string name)
        {
            string procName = NamingUtils.GetProcedureParentName(ctx);

            if (ctx.PreparedStatementMappedVariables.ContainsKey(procName))
            {
                foreach ((string sOriginalDynamicName, string sConvertedDynamicName) variableTuple in ctx.PreparedStatementMappedVariables[procName])
                {
                    if (variableTuple.sOriginalDynamicName.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        return variableTuple.sConvertedDynamicName;
                    }
                }
            }

            return string.Empty;
        }
    }
}
