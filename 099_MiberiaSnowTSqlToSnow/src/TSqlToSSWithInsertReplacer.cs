/*
 * Turns a WITH common table expression into an INSERT statement at low priority. It applies only
 * when migrating to Snow scripting and the injected insert-into replacer accepts the node.
 * Building the new statement is left entirely to that replacer.
 */
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSWithInsertReplacer : TopLevelUnitReplaceAstDelegate<SqlWithCte, SqlInsertStatement, TSqlToSnowContext>
    {
        private readonly WithInsertIntoReplacer withInsertIntoReplacer;

        [ImportingConstructor]
        public TSqlToSSWithInsertReplacer(WithInsertIntoReplacer withInsertIntoReplacer)
        {
            this.withInsertIntoReplacer = withInsertIntoReplacer;
        }

        public override PriorityLevel SCPriority => PriorityLevel.LowPriority;

        protected override bool IsApplicable(SqlWithCte node, TSqlToSnowContext context)
        {
            // Both conditions must hold; the replacer's own check is reached only in Snow
            // scripting mode.
            return context.ShouldMigrateToSnowScript && this.withInsertIntoReplacer.IsApplicable(node);
        }

        /// <summary>
        /// Always reports success, so IsApplicable is the only gate and every admitted node is
        /// replaced by whatever GetNewInsertStatement returns.
        /// </summary>
        protected override bool ReplaceTopLevel(SqlWithCte node, TSqlToSnowContext ctx, out SqlInsertStatement result)
        {
            result = this.withInsertIntoReplacer.GetNewInsertStatement(node);
            return true;
        }
    }
}
