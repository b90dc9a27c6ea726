/*
 * Flags a USING INDEX state as a column-constraint state only when it is visited inside an
 * OraConstraint.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

/// <summary>
/// Records USING INDEX states that appear inside a constraint.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraConstraintStateUsingIndexPreProcess
    : BaseSearchAstDelegate<OraConstraintStateUsingIndex, OraPreprocessContext>
{
    protected override void EnterNodeLogic(OraConstraintStateUsingIndex node, OraPreprocessContext ctx)
    {
        // A positive level means an OraConstraintPreProcess visit is open; at zero the node is
        // left unmarked.
        if (ctx.ConstraintNestingLevel > 0)
        {
            OraDecorations.SetIsUsingIndexColumnConstraint(node, ctx.ItemInstance);
        }
    }
}
