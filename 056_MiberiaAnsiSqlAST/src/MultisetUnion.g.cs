using System.CodeDom;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
   partial class SqlMultisetUnion {
      private static SqlMultisetUnion.NodeFactory factory;

      #region Factory

      private class NodeFactory : Zenletia.Common.AST.Factory<SqlMultisetUnion, Builder>{

         protected override SqlMultisetUnion CreateErrorNode(ref LocationInfo location) {
            return new SqlMultisetUnion(ref location);
         }

         protected override SqlMultisetUnion CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SqlMultisetUnion(text);
         }

         public override Builder CreateBuilder(SqlMultisetUnion node) {
            return new Builder(node);
         }
      }
      #endregion
      #region Serialization

      [Export(typeof(ISerializerDelegate))]
      [ExcludeFromCodeCoverage]
      internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<SqlMultisetUnion> {

         const long uniqueKey = 639276722489470339L;
         public override long Key { get { return uniqueKey; } }

         protected override void WriteChildren(SqlMultisetUnion node, SerializerContext ctx) {
            ctx.Write(node.Left);
            ctx.Write(node.Operator);
            ctx.Write(node.Right);
         }

         protected override SqlMultisetUnion CreateObject(SerializerContext ctx) {
            return new SqlMultisetUnion(ctx.Read<SqlExpr>(), ctx.Read<SqlKeyword>(), ctx.Read<SqlExpr>());
         }
      }

      #endregion
      #region Copy
      public partial SqlMultisetUnion Copy(
            SqlExpr left = null,
            SqlKeyword @operator = null,
            SqlExpr right = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
      {
            var newNode = SqlEmit.Instance.CreateMultisetUnion(
               left ?? Left,
               @operator ?? Operator,
               right ?? Right);

            TrackCopy(newNode, trackerTokenSource);

            return newNode;
      }
      #endregion
      #region Replace

      protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateMultisetUnion(
               ctx.Apply<SqlExpr>(Left),
               ctx.Apply<SqlKeyword>(Operator),
               ctx.Apply<SqlExpr>(Right)
            );
      }

      #endregion
   }
}
