using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Translates a TSql <c>SET DATEFIRST n</c> statement into Snowflake's
    /// <c>ALTER SESSION SET WEEK_START = n</c> when migrating to Snow Scripting.
    ///
    /// <para>Both settings use 1 = Monday … 7 = Sunday, so the argument is forwarded
    /// unchanged.</para>
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSetDateFirstReplacer : TSqlSingleReplaceAstDelegate<TSqlSimpleSetStatement, SqlStat, TSqlToSnowContext>
    {
        /// <summary>
        /// Priority C is shared with the other session-setting replacers in this group.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.C;

        protected override bool IsApplicable(TSqlSimpleSetStatement node, TSqlToSnowContext context)
        {
            // Applies only when targeting Snow Scripting. The option name is compared without
            // regard to case, so "datefirst" also matches.
            return context.ShouldMigrateToSnowScript
                && node.Value.GetName().Equals("DATEFIRST", StringComparison.OrdinalIgnoreCase);
        }

        protected override SqlStat NewNode(TSqlSimpleSetStatement node, TSqlToSnowContext ctx)
        {
            // The argument node is reused as is, with no check or conversion, so a variable or an
            // expression passes straight into WEEK_START.
            var parameter = Sf.AlterSessionSetParameter(
                Sql.SimpleName("WEEK_START"),
                node.Argument);

            var inner = Sf.AlterSessionSet(Sequence.Create<SfAlterSessionSetParameter, SqlComma>(parameter));

            return Sf.AlterSession(inner);
        }
    }
}
