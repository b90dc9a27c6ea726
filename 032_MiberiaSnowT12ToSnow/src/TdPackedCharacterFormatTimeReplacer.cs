using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using static Miberia.Common.SymbolTable.Scope;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Packed `CHARACTER(FORMAT 'hh:mi:ss')` consumer: keeps the `TIME` operand typed instead of leaking it to `VARCHAR`.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdPackedCharacterFormatTimeReplacer:
    TdSingleReplaceAstDelegate<SqlSingleNameExpr, SqlSingleNameExpr, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Technology;

    /// <summary>
    /// AnyKey lets this rule be offered every SqlSingleNameExpr; IsApplicable does the filtering.
    /// </summary>
    protected override object SelectionKey => AnyKey;

    /// <summary>
    /// Applies only when this node is a time keyword and the packed char FORMAT keeps time typed.
    /// </summary>
    protected override bool IsApplicable(
        SqlSingleNameExpr node,
        T12ToSnowReplacerContext context)
    {
        // Both checks must hold; a time keyword outside the packed character FORMAT case is left
        // to other rules.
        return TdTimeReplacer.IsTimeKeyword(node, context)
            && TdFormatCastConsumer.KeepsTimeTypedForPackedCharacterFormat(context);
    }

    /// <summary>
    /// Emits `CURRENT_TIME` and types both the original node and the replacement as `TIME`.
    /// </summary>
    protected override SqlSingleNameExpr NewNode(
        SqlSingleNameExpr node,
        T12ToSnowReplacerContext ctx)
    {
        var replacement = Sql.SingleNameExpr(Sql.Ident("CURRENT_TIME"));

        // The original node is typed as TIME as well, so lookups on the pre-replacement node see
        // TIME rather than VARCHAR.
        ctx.AddTransformedNode(node, SqlType.Time);
        // The new CURRENT_TIME node is registered too, so later rules reading its type see TIME.
        ctx.AddTransformedNode(replacement, SqlType.Time);

        return replacement;
    }
}
