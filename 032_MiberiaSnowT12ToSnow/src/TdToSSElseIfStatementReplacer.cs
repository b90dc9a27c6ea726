using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Converter for the ElseIfStatement, which is used to include Elsif sections of a SqlIf structure
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdToSSElseIfStatementReplacer : TdSingleReplaceAstDelegate<SqlElseIf, SqlElseIf, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override SqlElseIf NewNode(SqlElseIf node, T12ToSnowReplacerContext ctx)
        {
            // An ELSEIF branch with no statements gets filler from EmptyBranchGuard so the target
            // script does not contain an empty block.
            var stmts = EmptyBranchGuard.EnsureNonEmpty(node.Statements, ctx.ItemInstance);
            // The THEN keyword is kept only when the source had one.
            return Sql.ElseIf(Sql.ElseIfStartDefinition(), node.ConditionalExpression, node.Then.HasValue, stmts);
        }
    }
}
