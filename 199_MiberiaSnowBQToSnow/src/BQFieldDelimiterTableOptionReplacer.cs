/*
 * Handles the FIELD_DELIMITER table option for the BQ->Snow conversion by keeping it exactly as
 * written.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;


namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQFieldDelimiterTableOptionReplacer : BQDdlOptionReplacer
{
    protected override string OptionName => "FIELD_DELIMITER";

    protected override ISqlDdlOption NewNode(SqlNameExprValue node, ToSnowContext ctx)
    {
        // The original node is flagged and returned with no copy, so its name and value stay
        // unchanged.
        Decorations.MarkAsFileFormatOption(node, ctx.ItemInstance);

        return node;
    }
}
