using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Converter for the ElseStatement, which is used to include a Else section of a SqlIf structure
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdToSSElseStatementReplacer : TdSingleReplaceAstDelegate<SqlElse, SqlElse, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override SqlElse NewNode(SqlElse node, T12ToSnowReplacerContext ctx)
        {
            // An empty ELSE branch is filled by EmptyBranchGuard, as for ELSEIF.
            var stmts = EmptyBranchGuard.EnsureNonEmpty(node.Statements, ctx.ItemInstance);
            return Sql.Else(stmts);
        }
    }
}
