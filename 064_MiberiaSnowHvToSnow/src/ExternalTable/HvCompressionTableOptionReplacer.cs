/*
 * Rewrites the DDL option keyed by OptionName "orc.compress" into COMPRESSION = value, and tags
 * the new option as a file-format option for ctx.ItemInstance. The value is the option literal's
 * text after RemoveQuotes, wrapped as a name expression. The same delegate is exported under three
 * contracts.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.BQToSnow;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;

namespace Miberia.Snow.HvToSnow.ExternalTable;

[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class HvCompressionTableOptionReplacer : HvDdlOptionReplacer
{
    protected override string OptionName => "orc.compress";
    
    private const string Compression = "COMPRESSION";

    protected override ISqlDdlOption NewNode(SqlNameExprValue node, ToSnowContext ctx)
    {
        var option = node.Value;
        var formatValue = LiteralEmitterUtils.RemoveQuotes(option.Value.GetValue());
        
        // equal: true keeps the '=' between the COMPRESSION name and its value.
        var result = Sql.NameExprValue(
            Sql.SimpleName(Compression),
            equal: true,
            Sql.SingleNameExpr(formatValue)
        );

        Decorations.MarkAsFileFormatOption(result, ctx.ItemInstance);
              
        return result;
    }
}
