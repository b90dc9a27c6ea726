using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// T12 dynamic result handler transformer
/// </summary>
/// <seealso cref="Miberia.Snow.T12ToSnow.TdBaseTransformAstDelegate{Miberia.AnsiSql.AST.SqlDynamicResultSetRoutineCharacteristic, Miberia.Snow.T12ToSnow.T12ToJsTransformerContext}" />
[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdDynamicResultSetTransformer : TdBaseTransformAstDelegate<SqlDynamicResultSetRoutineCharacteristic, T12ToJsTransformerContext>
{
    /// <summary>
    /// Gets the scprioritary level
    /// </summary>
    /// <value>
    /// The scprioritary.
    /// </value>
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    /// <summary>
    /// Transforms the specified node.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="target">The target.</param>
    /// <param name="ctx">The CTX.</param>
    protected override void Transform(SqlDynamicResultSetRoutineCharacteristic node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        // Registers the PROCRESULTS helper so the generated procedure can return its dynamic
        // result sets; the helper is added through the context's helpers manager.
        ctx.HelpersManager.AddHelperAdderMethod<ToJsContext>(
            "PROCRESULTS",
            TransformToJsHelper.Instance.AddProcresult
        );

        // A count that does not parse as an int is stored as -1. For example "2" gives 2, and a
        // non-numeric text gives -1.
        ctx.DynamicResults = int.TryParse(node.MaximumReturnedResultSet.Text, out int number) ? number : -1;
    }
}
