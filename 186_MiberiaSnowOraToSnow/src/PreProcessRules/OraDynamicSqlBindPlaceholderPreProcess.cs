/*
 * Inside a dynamic SQL block, marks each placeholder that has no indicator and whose host variable
 * parses to a bind position as a dynamic SQL bind parameter. It also records that position on the
 * block tracker. All other placeholders are left alone.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraDynamicSqlBindPlaceholderPreProcess
    : BaseSearchAstDelegate<OraPlPlaceHolderExpr, OraPreprocessContext>
{
    protected override void Visit(OraPlPlaceHolderExpr node, OraPreprocessContext ctx)
    {
        if (!ctx.DynamicSqlBlock.IsInside ||
            node.PlaceHolder.Indicator.HasValue ||
            node.PlaceHolder.IndicatorVariable.HasValue ||
            !OraExecuteImmediateAssignmentParser.TryGetBindPosition(
                node.PlaceHolder.HostVariable,
                out var position))
        {
            return;
        }

        Decorations.SetIsDynamicSqlBindParameter(node, ctx.ItemInstance);
        ctx.DynamicSqlBlock.RecordBindPosition(position);
    }
}
