using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// Replacer for BigQuery DESCRIPTION DDL option to Snowflake COMMENT option.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQDescriptionOptionReplacer : BQDdlOptionReplacer
{
    protected override string OptionName => "description";

    protected override ISqlDdlOption NewNode(SqlNameExprValue node, ToSnowContext ctx)
    {
        // The option value has its quotes removed before it becomes comment text.
        var strLiteral = LiteralEmitterUtils.RemoveMultipleQuotes(node.Value.Value.GetValue()); // remove quotes
        SqlNameExprValue result = node;
        // When the comment cannot be added, the option stays in place and is not marked.
        if (ctx.TryAddComment(OptionName, strLiteral)) // try to add as comment before the statement
        {
            node.SetShouldBeRemoved(ctx.ItemInstance);
            result?.MarkOptionAsTransformed(ctx.ItemInstance);
        }
        return result;
    }
}
