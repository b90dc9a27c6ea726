/*
 * Keeps the context's loop counter in step with REPEAT nesting. It raises the counter on entering
 * a repeat body and lowers it on leaving, and returns the node unchanged.
 */
using System.ComponentModel.Composition;

#nullable enable
namespace Miberia.Snow.Common;
using Miberia.AnsiSql.AST;


[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class SqlRepeatBodyReplacer : SingleReplaceAstDelegate<SqlRepeatBody, SqlRepeatBody, ToSnowContext>
{
    protected override void AfterChildren(SqlRepeatBody node, ToSnowContext ctx)
    {
        // This undoes the increment made in BeforeChildren. After a body and all its children are
        // done, the counter is back to its earlier value.
        ctx.LoopCounter--;
        base.AfterChildren(node, ctx);
    }

    protected override void BeforeChildren(SqlRepeatBody node, ToSnowContext ctx)
    {
        ctx.LoopCounter++;
        base.BeforeChildren(node, ctx);
    }

    /// <summary>
    /// Returns the node as is: the counter updates are the only effect.
    /// </summary>
    protected override SqlRepeatBody NewNode(SqlRepeatBody node, ToSnowContext ctx)
    {
        return node;
    }
}
