using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.Tables;

/// <summary>
/// Oracle column-level <c>SORT</c> clause. The structured AST node is preserved as-is.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraSortColumnOptionReplacer : OraSingleReplaceAstDelegate<OraSortColumnOption, OraSortColumnOption, OraToSnowContext>
{
    /// <summary>
    /// Applies in every context, so SORT is kept wherever it appears.
    /// </summary>
    protected override bool IsApplicable(OraSortColumnOption node, OraToSnowContext context) => true;
    /// <summary>
    /// The node is passed through unchanged; nothing is removed or flagged.
    /// </summary>
    protected override OraSortColumnOption NewNode(OraSortColumnOption node, OraToSnowContext ctx) => node;
}
