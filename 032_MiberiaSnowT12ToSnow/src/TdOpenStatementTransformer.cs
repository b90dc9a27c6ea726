/*
 * Turns a SQL OPEN cursor statement into one JavaScript call of the form CURSOR.OPEN(...). The
 * cursor name is upper-cased, and any USING arguments are gathered into a single array literal
 * passed as the only argument. Comments taken from the SQL node are reattached to the emitted
 * statement, which is added to the target slot.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdOpenStatementTransformer : TdBaseTransformAstDelegate<SqlOpenStatement, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override void Transform(SqlOpenStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        JSEmit u = JSEmit.Instance;
        // Comments are pulled off the node before it is read so they can be reattached to the
        // JavaScript statement at the end instead of being lost.
        List<IComment> comments = CommentUtils.ExtractAndPruneComments(ref node);

        // The cursor is referenced by its upper-cased JavaScript name, so a cursor declared as
        // myCur is called as MYCUR.OPEN(...).
        string cursorName = node.CursorName.GetName(NameFormat.Javascript).ToUpper();

        Sequence<JSExpr, JSComma>? argumentsSequence = null;

        if (node.Using.HasValue)
        {
            var arguments = new List<JSExpr>();
            foreach (ISqlUsingItem usingItem in node.Using.Value.Arguments)
            {
                // A plain single name is passed on by its name; any other item (a literal, an
                // expression) is converted in its place, so later parameters keep their positions.
                if (usingItem is SqlUsingItem sqlUsingItem &&
                    sqlUsingItem.Argument is SqlArgument sqlArgument &&
                    sqlArgument.Expr is SqlSingleNameExpr param)
                {
                    string argName = param.GetName(NameFormat.Javascript);
                    // Only names that resolve to a local or a parameter are upper-cased; any other
                    // name is kept as written.
                    argName = param.IsLocalOrParameterSymbol(ctx.SymbolResolver) ? argName.ToUpper() : argName;
                    arguments.Add(u.SingleAccess(argName));
                }
                else if (usingItem is SqlUsingItem otherItem)
                {
                    var value = new Target<JSExpr>();
                    otherItem.Argument.GetExpr().SetTarget(value, JSDefaults.DefaultExpression, ctx);
                    arguments.Add(value.Value);
                }
            }
            argumentsSequence = Sequence.Create<JSExpr, JSComma>(arguments);
        }

        // Without USING the call gets an empty argument list; with USING every argument goes into
        // one array, e.g. OPEN c USING x, 5 with x local gives C.OPEN([X, 5]).
        JSArgList? args = argumentsSequence is null ? u.ArgList() : u.ArgList(u.ArrayLiteral(argumentsSequence));

        JSExpressionStat openStat = u.ExpressionStat(u.Call(u.ExprMemberAccess(u.SingleAccess(cursorName!), u.Ident("OPEN")), args));

        openStat = NodeCommentsUtils.CommentAsJs(comments, openStat);

        TargetUtils.Add(target, openStat);
    }
}
