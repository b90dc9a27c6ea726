/*
 * Turns a T-SQL RETURN statement into a JavaScript return statement. It moves the statement's
 * comments onto the new return, fills in the returned expression when there is one, and appends
 * the result to the target statement list.
 */
using System.Collections.Immutable;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Transact.Sql.Ast;
using Miberia.Common.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Procedure
{
    [Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
    public class TSqlReturnTransformer : TSqlBaseTransformer<SqlReturnStatement, TSqlToJSContext>
    {
        protected override void Transform(SqlReturnStatement node, IBuilderSlot target, TSqlToJSContext ctx)
        {
            // The node is passed by ref, so later steps read the node as it comes back from the
            // cut.
            var nodeComments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);

            var js = new JSReturn.Builder().AddOriginalComments<JSReturn.Builder, JSReturn>(nodeComments, JSLanguageServices.Instance);

            // A bare RETURN leaves the expression slot unset.
            if (node.ReturnValue.HasValue)
                node.ReturnValue.Value.SetTarget(js.GetExprSlot(), JSDefaults.DefaultExpression, ctx);
            // If the target is not a statement sequence, the built return is not added anywhere.
            if (target is ISequenceBuilder<JSStat> list)
                list.AddWithBuilder(js);
        }
    }
}
