/*
 * Converts EXECUTE statements that name their SQL into EXECUTE IMMEDIATE on a name, skipping macro
 * executions and anything when not migrating to Snow script. ReplaceTopLevel takes the name
 * without its database part. Unless the context flags that name as not executable, it swaps in the
 * converted variable name mapped for the enclosing procedure, if there is one. A flagged name
 * keeps the original node with a SqlTransformFail decoration.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using AstNode = Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Converter for the ExecuteBody section of a SQL Execute statement
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdToSSExecuteBodyReplacer : TopLevelUnitReplaceAstDelegate<SqlExecute, SqlQuery, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;
        private readonly ITdDynamicSqlUsagesHelper TdDynamicSqlUsagesHelper;

        [ImportingConstructor]
        public TdToSSExecuteBodyReplacer(
            [Import(AllowDefault = true)] ITdDynamicSqlUsagesHelper tdDynamicSqlUsagesHelper)
        {
            TdDynamicSqlUsagesHelper = tdDynamicSqlUsagesHelper;
        }

        protected override bool IsApplicable(SqlExecute node, T12ToSnowReplacerContext context)
            => (node.ExecuteBody as ISqlNamedElement)?.GetName() != null && context.ShouldMigrateToSnowScript &&
                !TdToSnowTransformationUtilities.IsExecuteMacro(node, context.SymbolResolver);

        protected override bool ReplaceTopLevel(SqlExecute node, T12ToSnowReplacerContext ctx, out SqlQuery result)
        {

            // IsApplicable already required a non-null name, so the empty-string fallback only
            // guards the null-conditional chain.
            string sName = (node.ExecuteBody as ISqlNamedElement)?.GetName()?.GetName(NameFormat.NoDb) ?? string.Empty;

            // A missing key counts as executable; only an entry explicitly set to true leads to
            // the failure branch.
            if (!(ctx.DontExecuteVariable.ContainsKey(sName) && ctx.DontExecuteVariable[sName]))
            {
                string mappedPreparedDynamicSql = GetMappedPreparedDynamicSql(ctx, sName);
                // Without a mapping the original name is kept. For example, in a procedure with
                // mapping ("stmt1", "sql_var"), EXECUTE stmt1 becomes EXECUTE IMMEDIATE sql_var.
                sName = string.IsNullOrEmpty(mappedPreparedDynamicSql) ? sName : mappedPreparedDynamicSql;
                var execImmediate = Sql.ExecuteImmediate();
                result = Sql.Execute(execImmediate, Sql.ExecuteBodyName(Sql.SingleNameExpr(sName)));
            }
            else
            {
                result = node;
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SqlTransformFail);
            }

            TdDynamicSqlUsagesHelper.AddWarning((ICompound)ctx.OriginalNode, result, ctx);

            return true;
        }

        /// <summary>
        /// Finds the mapping list for the enclosing procedure and returns the converted name of the
        /// first entry whose original name matches case-insensitively. It returns an empty string
        /// when the procedure has no list or nothing matches.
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
