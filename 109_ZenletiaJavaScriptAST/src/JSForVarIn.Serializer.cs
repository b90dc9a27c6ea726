/*
 * Writes a for-in node's eight children in slot order and reads them back in the same order,
 * casting each one to its expected type, so the two sequences must stay aligned. The Export
 * attribute lets MEF discover it as an ISerializerDelegate, and Key reuses the node's uniqueKey.
 */
using System.ComponentModel.Composition;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;

namespace Zenletia.JavaScript.AST;

public partial class JSForVarIn
{
  [Export(typeof(ISerializerDelegate))]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  internal class Serializer : CompoundSerializer<JSForVarIn>
  {
    public override long Key => uniqueKey;

    protected override void WriteChildren(JSForVarIn node, SerializerContext ctx)
    {
      ctx.Write(node.For);
      ctx.Write(node.Lpar);
      ctx.Write(node.VarDeclarationKeyword);
      ctx.Write(node.IterationVar);
      ctx.Write(node.In);
      ctx.Write(node.CollectionExpr);
      ctx.Write(node.Rpar);
      ctx.Write(node.Body);
    }

    protected override JSForVarIn CreateObject(SerializerContext ctx)
    {
      // The trailing 0 selects the protected constructor, which skips the null-member check.
      var node = new JSForVarIn(
          (JSKeyword)ctx.Read(),
          (JSPunctuator)ctx.Read(),
          (JSVarDeclarationKeyword)ctx.Read(),
          (JSVarDecl)ctx.Read(),
          (JSKeyword)ctx.Read(),
          (JSExpr)ctx.Read(),
          (JSPunctuator)ctx.Read(),
          (JSStat)ctx.Read(),
          0);
      return node;
    }
  }
}
