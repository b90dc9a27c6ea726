/*
 * Rebuilds a limit clause that carries an offset into the Sf limit form with a nested offset; a
 * limit clause without an offset passes through unchanged.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Sybase.Sql.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyLimitReplacer : SingleReplaceAstDelegate<SqlLimitClause, SqlSelectBodyClause, SyToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lower;

        protected override SqlSelectBodyClause NewNode(SqlLimitClause node, SyToSnowContext ctx)
        {
            if (!node.OffsetWithin.HasValue)
            {
                return node;
            }

            // For a limit of 10 with an offset of 5, the result is an Sf limit of 10 whose offset
            // is 5.
            return Sf.Limit(
                node.LimitValue,
                Sf.Offset(
                    node.OffsetWithin.Value.OffsetValue));
        }
    }
}
