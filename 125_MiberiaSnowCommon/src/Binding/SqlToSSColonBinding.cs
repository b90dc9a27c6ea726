/*
 * Sets context flags while a DML statement is walked during a SnowScript migration:
 * QueryRequiresColonBinding only for embedded code, and ShouldBindLocalSetVariablesWithColon in
 * either case. Both flags are cleared to false after the statement's children, and other binding
 * delegates read them in between.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.Binding;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlToSSColonBinding : BaseSearchAstDelegate<ISqlDml, PreProcessContext>
{
    protected override void AfterChildren(ISqlDml node, PreProcessContext ctx)
    {
        ctx.QueryRequiresColonBinding = false;
        ctx.ShouldBindLocalSetVariablesWithColon = false;
        base.AfterChildren(node, ctx);
    }

    protected override void EnterNodeLogic(ISqlDml node, PreProcessContext ctx)
    {
        if (ctx.ShouldMigrateToSnowScript)
        {
            if (ctx.IsEmbedded)
            {
                ctx.QueryRequiresColonBinding = true;
            }
            ctx.ShouldBindLocalSetVariablesWithColon = true;
        }
        base.EnterNodeLogic(node, ctx);
    }
}
