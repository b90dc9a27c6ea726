/*
 * Rewrites the COMPRESSION table option for the BQ->Snow conversion. The option's value loses its
 * quotes and is re-emitted as a bare name, and the new node is flagged as a file format option.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQCompressionTableOptionReplacer : BQDdlOptionReplacer
{
    protected override string OptionName => "COMPRESSION";

    protected override ISqlDdlOption NewNode(SqlNameExprValue node, ToSnowContext ctx)
    {
        var valOption = node.Value;

        // The raw value text is read from the option's argument so it can be unquoted before
        // reuse.
        var optionValue = valOption.Value.GetValue();
        var removeQuotes = LiteralEmitterUtils.RemoveQuotes(optionValue);
        // Only the third Copy slot, the value, is supplied. A SingleNameExpr emits the unquoted
        // text as a bare word, not a string literal.
        var processedNode = node.Copy(
                                        null,
                                        null,
                                        Sql.SingleNameExpr(removeQuotes), ctx);

        // The copy, not the input node, is the one flagged.
        Decorations.MarkAsFileFormatOption(processedNode, ctx.ItemInstance);

        return processedNode;
    }
}
