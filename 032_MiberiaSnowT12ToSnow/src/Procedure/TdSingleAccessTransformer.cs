/*
 * Turns a single SQL name into a JavaScript single access, carrying over the node's comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.Procedure
{
  [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
  public class TdSingleAccessTransformer : IdentifierBaseTransformAstDelegate<SqlSingleNameExpr, T12ToJsTransformerContext>
  {
    protected override void Transform(SqlSingleNameExpr node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
      //take all the comments and preserve them
      System.Collections.Generic.Dictionary<CommentPos, System.Collections.Generic.List<IComment>> nodeComments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All, false);
      // The predicate is true for procedure result code variables and for names the symbol
      // resolver finds as locals or parameters; the binding transformer builds the access text
      // from the cut node with it.
      string formattedIdentifierName = BindingTransformer.Instance.GetUppercaseSingleAccessText(node, a => T12ProcedureResultCodeVariablesUtils.IsProcedureResultCodeVariable(a) || SymbolUtils.IsLocalOrParameterSymbol(a, ctx.SymbolResolver));

      //create the new js single access and put the comments related
      JSSingleAccess jsSingleAccess = JSEmit.Instance.SingleAccess(base.ProcessIdentifier(formattedIdentifierName)).AddOriginalComments(nodeComments);
      // Any target kind is accepted here, through its untyped Add.
      target.Add(jsSingleAccess);
    }
  }
}
