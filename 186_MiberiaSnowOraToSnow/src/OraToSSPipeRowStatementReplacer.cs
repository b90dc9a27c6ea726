using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Keeps the PIPE ROW statement as it is when the enclosing function is a pipelined table
    /// function, without visiting its children.
    /// For a standalone PIPE ROW, adds an EWI.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSPipeRowStatementReplacer : OraToSSSingleReplaceAstDelegate<OraPlPipeRowStatement, SqlStat, OraToSnowContext>
    {
        protected override void BeforeChildren(OraPlPipeRowStatement node, OraToSnowContext ctx)
        {
            // Children are skipped so that the row expression is kept exactly as written.
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx);
        }

        protected override SqlStat? NewNode(OraPlPipeRowStatement node, OraToSnowContext ctx)
        {
            // Inside a pipelined table function the statement is returned unchanged; elsewhere it
            // is also kept, but it carries an unsupported table function issue.
            if (ctx.IsInsidePipelinedTableFunction)
            {
                return node;
            }
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UNSUPPORTED_TABLE_FUNCTION);
            return node;
        }
    }
}
