using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Unwraps an <c>IF</c> without <c>ELSE</c> that is gated by the <c>OBJECT_ID /
    /// sys.all_parameters</c> probe - see <seealso cref="TSqlMsReplRaiseErrorParameterProbe"/> -
    /// keeping only its single guarded statement.
    ///
    /// Runs at a high priority so the whole statement is replaced before
    /// <seealso cref="TSqlBaseIfReplacer"/> converts its condition.
    /// </summary>
    [Export( "TSql->Snow", typeof( IExtensibleAstDelegate ) )]
    [Export( "Sy->Snow", typeof( IExtensibleAstDelegate ) )]
    public class TSqlMsReplRaiseErrorProbeIfReplacer : TSqlSingleReplaceAstDelegate<SqlBaseIf, ISqlStatement, TSqlToSnowContext>
    {
        /// Delegate execution priority level (i.e. order of execution)
        public override PriorityLevel SCPriority => PriorityLevel.VERY_HIGH;

        protected override bool IsApplicable( SqlBaseIf node, TSqlToSnowContext ctx )
        {
            // Only an IF with one guarded statement and no ELSE or ELSE IF is unwrapped, since the
            // branch is kept unconditionally and an alternative branch would have nowhere to go.
            return node.Statements.Count == 1
                && node.ElseIf.Count == 0
                && TSqlMsReplRaiseErrorParameterProbe.IsProbeCondition( node.ConditionalExpression );
        }

        protected override ISqlStatement NewNode( SqlBaseIf node, TSqlToSnowContext ctx )
        {
            ISqlStatement branch = node.Statements.First;
            // A TSqlStat wrapper is peeled so the inner statement replaces the IF directly; any
            // other statement kind is returned as it stands.
            return branch is TSqlStat statement ? statement.Stat : branch;
        }
    }
}
