using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraShardsClauseReplacer : OraSingleReplaceAstDelegate<OraShardsClause, OraNameObjectReference, OraToSnowContext>
    {
        protected override OraNameObjectReference NewNode(OraShardsClause node, OraToSnowContext ctx)
        {
            // Only the object name survives; any shard list in the clause is discarded.
            var replaced = Ora.NameObjectReference(node.Name);
            // Snowflake has no shards: the object reference is kept, the SHARDS
            // clause is dropped and flagged with an EWI on the replaced node.
            EwiProcessor.AddEwiDecoration(replaced, ctx, IssueName.UnsupportedElementConverted, CommentPos.Right,
                "SHARDS");
            return replaced;
        }
    }
}
