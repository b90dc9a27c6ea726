/*
 * Converts a plain SQL LOOP into while (true) { ... } and copies the original comments onto it.
 * The condition is the literal true, so only statements inside the body can leave the loop.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraLoopTransformer : OraBaseTransformAstDelegate<SqlLoop, OraToJsContext>
{
    public override PriorityLevel SCPriority
    {
        get { return PriorityLevel.Medium; }
    }

    protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

    protected override bool Transform(SqlLoop node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        var originalComments = CommentUtils.CopyNodeComments(node, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);

        var statements = new List<JSStat>();

        // Children that are not statements, such as bare expressions, are dropped from the body.
        for (int i = 0; i < postfixResult.Count; i++)
            if(postfixResult[i] is JSStat stat)
                statements.Add(stat);

        var block  = Js.Block(statements);
        var @true = Js.SimpleLiteralExpr(Js.SimpleLiteral(Zenletia.JavaScript.AST.LiteralValue.True));
        result = Js.While(@true, block)
            .AddOriginalComments(originalComments);
        
        return true;
    }
}
