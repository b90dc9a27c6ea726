using System.CodeDom;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
   partial class SqlDateTimeExpression {
      private static SqlDateTimeExpression.NodeFactory factory;

      #region Factory

      private class NodeFactory : Zenletia.Common.AST.Factory<SqlDateTimeExpression, Builder>{

         protected override SqlDateTimeExpression CreateErrorNode(ref LocationInfo location) {
            return new SqlDateTimeExpression(ref location);
         }

         protected override SqlDateTimeExpression CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SqlDateTimeExpression(text);
         }

         public override Builder CreateBuilder(SqlDateTimeExpression node) {
            return new Builder(node);
         }
      }
      #endregion
      #region Serialization

      [Export(typeof(ISerializerDelegate))]
      [ExcludeFromCodeCoverage]
      internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<SqlDateTimeExpression> {

         const long uniqueKey = 639276722472077239L;
         public override long Key { get { return uniqueKey; } }

         protected override void WriteChildren(SqlDateTimeExpression node, SerializerContext ctx) {
            ctx.Write(node.Left);
            ctx.Write(node.At);
            ctx.Write(node.Right);
         }

         protected override SqlDateTimeExpression CreateObject(SerializerContext ctx) {
            return new SqlDateTimeExpression(ctx.Read<SqlExpr>(), ctx.Read<SqlKeyword>(), ctx.Read<SqlExpr>());
         }
      }

      #endregion
      #region Copy
      public partial SqlDateTimeExpression Copy(
            SqlExpr left = null,
            SqlKeyword at = null,
            SqlExpr right = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
      {
            var newNode = SqlEmit.Instance.CreateDateTimeExpression(
               left ?? Left,
               at ?? At,
               right ?? Right);

            TrackCopy(newNode, trackerTokenSource);

            return newNode;
      }
      #endregion
      #region Replace

      protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateDateTimeExpression(
               ctx.Apply<SqlExpr>(Left),
               ctx.Apply<SqlKeyword>(At),
               ctx.Apply<SqlExpr>(Right)
            );
      }

      #endregion
   }
}
