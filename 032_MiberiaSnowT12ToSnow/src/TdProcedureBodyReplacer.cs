/*
 * Converts a procedure body node into a routine body. It makes the visitor skip the body's
 * children before the base replacer handles the node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdProcedureBodyReplacer : TdSingleReplaceAstDelegate<TdProcedureBody, SqlRoutineBody, T12ToSnowReplacerContext>
{
    protected override void EnterNode(TdProcedureBody node, T12ToSnowReplacerContext ctx)
    {
        // Skipping is requested before base.EnterNode runs, so the nested statements are not
        // visited by this replacer pass.
        ctx.Visitor.SkipChildren();
        base.EnterNode(node, ctx);
    }
}
