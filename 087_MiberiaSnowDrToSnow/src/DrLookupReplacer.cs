using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.DrToSnow;

/// <summary>
///   Druid's LOOKUP(expr, registered_lookup) has no Snowflake equivalent. The
///   replacer keeps a copy of the original call and decorates it with an EWI
///   marker so the conversion log tells the migration engineer to recreate the
///   lookup in Snowflake.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrLookupReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
{
    protected override object[] GetSelectionKeys() => new object[] { "LOOKUP" };

    protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
    {
        // A copy is returned rather than the node itself, so the marker attaches to the emitted
        // node.
        var copy = node.Copy(null, null, ctx);
        EwiProcessor.AddEwiDecoration(copy, ctx, IssueName.lookup_recreation, CommentPos.Right);
        return copy;
    }
}
