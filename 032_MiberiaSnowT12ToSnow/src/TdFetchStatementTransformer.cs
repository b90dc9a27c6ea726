/*
 * Turns a FETCH cursor INTO variables statement into one JS expression statement. It calls FETCH
 * on the cursor object and, only when that result is truthy, destructures the cursor's INTO result
 * into an array of variables. The node's comments are cut off first and reattached to the output.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdFetchStatementTransformer : TdBaseTransformAstDelegate<SqlFetchStatement, T12ToJsTransformerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override void Transform(SqlFetchStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        var comments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);

        var variables = new List<JSExpr>();
        var js = JSEmit.Instance;

        // The casts here and below expect a named fetch target and an INTO action, and the cursor
        // name is uppercased, e.g. c1 becomes C1.
        var cursorName = ((SqlFetchName)node.FetchTarget).Name.GetName().ToUpper();

        foreach (var arg in ((SqlFetchStatementInto)node.Action.Value).Into.Arguments)
        {
            if (((SqlArgument)arg).Expr is SqlSingleNameExpr sqlSingleNameExpr)
            {
                // Local and parameter symbols are uppercased while other names keep their text;
                // arguments that are not single names are left out of the array.
                variables.Add(js.SingleAccess(SymbolUtils.IsLocalOrParameterSymbol(sqlSingleNameExpr, ctx.SymbolResolver) ? sqlSingleNameExpr.Name.Text.ToUpper() : sqlSingleNameExpr.Name.Text));
            }
        }

        // The output reads "C1.FETCH() && ([A, B] = C1.INTO())", where the && ensures the
        // assignment runs only after a successful fetch.
        var jsFetch = NodeCommentsUtils.AddOriginalComments(
                    js.ExpressionStat(
                        js.And(
                            js.Call(js.ExprMemberAccess(js.SingleAccess(cursorName), js.Ident("FETCH"))),
                            js.Assign(
                                js.ArrayLiteral(Sequence.Create<JSExpr, JSComma>(variables)),
                                js.Call(js.ExprMemberAccess(js.SingleAccess(cursorName), js.Ident("INTO")))
                            )
                        )
                    ),
                    comments
                );
        target.Add(jsFetch);
    }
}
