using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Collects a Teradata hexadecimal integer literal into the dynamic SQL text as a decimal number.
/// If the conversion fails, the literal is collected as a Snowflake string instead.
/// </summary>
[Export("DynamicSqlCollectorContract", typeof(IExtensibleAstDelegate))]
public class TdHexadecimalIntegerCollector : BaseSearchAstDelegate<TdHexadecimalIntegerLiteral,
    CollectDynamicSqlInfoContext>
{
    protected override void Visit(TdHexadecimalIntegerLiteral node, CollectDynamicSqlInfoContext ctx)
    {
        // The literal is declared before the try so the catch can reuse it. If reading the node's
        // text throws, the fallback sees an empty string.
        var literal = string.Empty;

        try
        {
            literal = node.Literal.Text.Trim('\'');
            // A leading space keeps the decimal digits from running into the text already
            // collected.
            string hexToDeclNumberString = " " + HexadecimalUtils.HexToDecimalNumberString(literal);

            ctx.ConcatenatedSqlBuilder.Append(hexToDeclNumberString);
        }
        catch
        {
            ctx.ConcatenatedSqlBuilder.Append(HexadecimalUtils.TdHexCharLiteralToSnowString(literal));
        }
    }
}
