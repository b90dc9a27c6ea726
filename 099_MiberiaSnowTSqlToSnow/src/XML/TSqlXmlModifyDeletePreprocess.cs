using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.XML;
/// <summary>
/// Preprocessor: detects the deterministic
/// `SET @x = STUFF(@x, N'&lt;.../&gt;', D, L, N'')` XML-modify element DELETE shape and
/// stamps eligibility annotations. SNOWFLAKE-ONLY (gated on
/// ShouldMigrateToSnowScript). Pure compile-time AST scan — no runtime facility.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlXmlModifyDeletePreprocess : BaseSearchAstDelegate<TSqlSetVariableMethod, TSqlPreProcessContext>
{
    /// <summary>
    /// Runs once per SET-variable node during preprocessing; it only stamps annotations and never
    /// rewrites the node.
    /// </summary>
    protected override void Visit(TSqlSetVariableMethod node, TSqlPreProcessContext ctx)
    {
        // Order matters: the cheap target check short-circuits first, and the slot name from
        // TryMatch is needed by AdmitRawTextLowering.
        if (ctx.ShouldMigrateToSnowScript &&
            TSqlXmlModifyDeleteIdiom.TryMatch(node, out var slotName, out _, out _) &&
            TSqlXmlModifyDeleteIdiom.AdmitRawTextLowering(slotName, ctx))
        {
            TSqlDecorations.MarkXmlModifyDeleteLowerable(node, ctx.ItemInstance);
        }
        // Called even when no mark is stamped, so nested nodes are still searched.
        base.Visit(node, ctx);
    }
}
