/*
 * Flags XML modify insert-attribute calls for lowering during preprocessing. When the context asks
 * for Snow script migration, a set-variable method node is decorated with the matched mutation,
 * but only if it matches the insert-attribute idiom and its variable passes the raw-text admission
 * check.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using System.Runtime.CompilerServices;

namespace Miberia.Snow.TSqlToSnow.XML;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlXmlModifyInsertAttributePreprocess
    : BaseSearchAstDelegate<TSqlSetVariableMethod, TSqlPreProcessContext>
{
    protected override void Visit(TSqlSetVariableMethod node, TSqlPreProcessContext ctx)
    {
        if (ctx.ShouldMigrateToSnowScript
            && TSqlXmlModifyInsertAttributeIdiom.TryMatch(node, out TSqlXmlInsertAttributeMutation? mutation)
            && TSqlXmlModifyDeleteIdiom.AdmitRawTextLowering(mutation.VariableName, ctx))
        {
            TSqlDecorations.MarkXmlModifyInsertAttributeLowerable(node, ctx.ItemInstance, mutation);
        }

        // Runs whether or not the node was marked.
        base.Visit(node, ctx);
    }
}
