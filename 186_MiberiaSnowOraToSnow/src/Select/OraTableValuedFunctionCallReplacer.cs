/*
 * Rewrites a table-valued function call for Snowflake. The arguments come from the current node.
 * The decfloat-argument casting is decided from the pre-replacement call when one is available.
 * The result is then passed to the shared emitter.
 */
namespace Miberia.Snow.OraToSnow.Select;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraTableValuedFunctionCallReplacer
    : OraSingleReplaceAstDelegate<SqlTableValuedFunctionCall, SqlTableValuedFunctionCall, OraToSnowContext>
{
    private readonly TableValuedFunctionCallCommonReplacer commonReplacer;

    [ImportingConstructor]
    public OraTableValuedFunctionCallReplacer(TableValuedFunctionCallCommonReplacer commonReplacer)
    {
        this.commonReplacer = commonReplacer;
    }

    protected override SqlTableValuedFunctionCall? NewNode(SqlTableValuedFunctionCall node, OraToSnowContext ctx)
    {
        var oriNode = node;
        // OriginalNode holds the call as it was before replacement; the casting decision reads its
        // name and shape, while the arguments to cast still come from the converted node.
        if (ctx.OriginalNode is SqlTableValuedFunctionCall originalNode)
        {
            oriNode = originalNode;
        }

        var castedArguments = OraTableFunctionReadArgumentCaster.CastDecfloatArguments(oriNode, oriNode.Name, node.ArgumentList, ctx);

        return commonReplacer.EmitSfTableValuedFunctionCall(node, null, castedArguments);
    }
}
