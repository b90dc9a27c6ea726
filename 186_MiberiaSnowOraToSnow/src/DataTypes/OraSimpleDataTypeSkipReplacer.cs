using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
namespace Miberia.Snow.OraToSnow.DataTypes;

/// <summary>
/// If an given node should be skipped this replacer is call.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraSimpleDataTypeSkipReplacer : BaseSkipReplacer<SqlSimpleDataType, OraToSnowContext>
{
    /// <summary>
    /// This method verifies if any replacement is needed,
    /// To be used internally by the replacer.
    /// </summary>
    /// <param name="node">The node to verify.</param>
    /// <param name="context">The execution context.</param>
    protected override bool IsApplicable(SqlSimpleDataType node, OraToSnowContext context)
    {
        // Only nodes already marked to be skipped for this item are handled; the base class then
        // leaves them unchanged.
        return Decorations.IsShouldSkip(node, context.ItemInstance);
    }
}
