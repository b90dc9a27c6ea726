/*
 * Handles calls for which HasPcreParameter holds by copying the node unchanged and attaching a
 * RegexPCREFlagsUnsupported issue decoration on its right. Its MoreThanVeryHigh priority ranks it
 * above RSRegexpInstrEquivalentReplacer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSRegexpInstrPcreParameterReplacer : RSRegexpInstrReplacerBase
{
    public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

    protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        => HasPcreParameter(node);

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        // With null name and arguments the copy keeps the call exactly as written, so the only
        // change is the decoration added next.
        var result = node.Copy(null, null, ctx);
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.RegexPCREFlagsUnsupported, CommentPos.Right);
        return result;
    }
}
