using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Collector for Q-string literal expressions (Oracle q'<x>' syntax).
/// Converts Q-string literals to its literal text and adds it to the concatenated sql.
/// </summary>
[Export ("DynamicSqlCollectorContract", typeof (IExtensibleAstDelegate))]
public class OraQstringLiteralExprCollector : BaseSearchAstDelegate<OraQStringLiteralExpr, CollectDynamicSqlInfoContext>
{
    /// <summary>
    /// The q-string's text is appended to the SQL being concatenated, after conversion to an
    /// ordinary literal form with doubled quotes.
    /// </summary>
    protected override void Visit(OraQStringLiteralExpr node, CollectDynamicSqlInfoContext ctx)
    {
        string result = node.LiteralValue.Text;
        // Trailing semicolons are removed so the dynamic statement text ends without a terminator.
        ctx.ConcatenatedSqlBuilder.Append(LiteralEmitterUtils.FixQStringLiteral(result, "''").TrimEnd(';'));
    }
}
