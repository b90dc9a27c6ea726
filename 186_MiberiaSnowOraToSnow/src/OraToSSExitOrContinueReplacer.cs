using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Snow.OraToSnow;

    /// <summary>
    /// Rewrites Oracle EXIT/CONTINUE statements.
    /// Snowflake Scripting uses BREAK/CONTINUE, so EXIT must become BREAK.
    /// CONTINUE already has the Snowflake form and can remain CONTINUE.
    /// A WHEN condition becomes an IF around the statement.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSExitOrContinueReplacer
        : OraToSSSingleReplaceAstDelegate<SqlFlowInterruptionStatement, SqlStat, OraToSnowContext>
    {
        protected override bool CustomIsApplicable(SqlFlowInterruptionStatement node, OraToSnowContext context)
        {
            // The cast assumes Action is always a SqlKeyword. Any other node type would throw
            // here.
            var action = ((SqlKeyword)node.Action).Kind;
            return action == Keyword.Exit || action == Keyword.Continue;
        }

        protected override SqlStat NewNode(SqlFlowInterruptionStatement node, OraToSnowContext ctx)
        {
            // Every action other than CONTINUE maps to BREAK, so this only turns EXIT into BREAK
            // after the applicability check. The label is kept on both.
            SqlStat flowStatement = Sql.FlowInterruptionStatement(
                ((SqlKeyword)node.Action).Kind == Keyword.Continue ? FlowInterruptionAction.Continue : FlowInterruptionAction.Break,
                (SqlName?)node.LabelName);

            if (!node.When.HasValue)
                return flowStatement;

            // For example, EXIT WHEN x > 5 becomes IF (x > 5) with BREAK inside.
            var statements = new List<ISqlStatement>();
            statements.Add(Ora.Stat(flowStatement, true));
            return Sf.IfStatement((SqlExpr)node.Condition, Sequence.Create(statements));
        }
    }
