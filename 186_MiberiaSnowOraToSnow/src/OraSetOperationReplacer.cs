/*
 * Accepts top-level set operations by returning the same node with true, so the operation itself
 * passes through the top-level query replacer unchanged.
 */
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSetOperationReplacer : OraTopLevelQueryReplaceAstDelegate<SqlSetOperation, SqlSetOperation>
    {
        protected override bool ReplaceTopLevel(SqlSetOperation node, OraToSnowContext ctx, out SqlSetOperation result)
        {
            result = node;
            return true;
        }
    }
}
