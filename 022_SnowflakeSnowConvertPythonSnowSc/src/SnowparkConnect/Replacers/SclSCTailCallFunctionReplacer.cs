/*
 * Applies the default EWI reporting to tail call functions, resolving each call's symbol against
 * its enclosing simple expression rather than from the call alone.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.SnowparkConnect.Replacers;

[Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
public class SclSCTailCallFunctionReplacer : SclSCDefaultEwiReplacer<SclTailCallFunction>
{
    protected override ISclSymbol? GetSymbol(SclTailCallFunction node, IPySclReplacerContext ctx)
    {
        // Takes the first SclSimpleExprBase found in ctx.Parents; null is passed on when there is
        // none.
        var parentSimpleExpr = ctx.Parents.OfType<SclSimpleExprBase>().FirstOrDefault();
        return ctx.SclSymbolResolver.GetSymbolWithParent(node, parentSimpleExpr);
    }
}
