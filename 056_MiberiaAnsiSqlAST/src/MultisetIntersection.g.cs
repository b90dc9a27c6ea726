using System.CodeDom;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
   partial class SqlMultisetIntersection {
      private static SqlMultisetIntersection.NodeFactory factory;

      #region Factory

      private class NodeFactory : Zenletia.Common.AST.Factory<SqlMultisetIntersection, Builder>{

         protected override SqlMultisetIntersection CreateErrorNode(ref LocationInfo location) {
            return new SqlMultisetIntersection(ref location);
         }

         protected override SqlMultisetIntersection CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SqlMultisetIntersection(text);
         }

         public override Builder CreateBuilder(SqlMultisetIntersection node) {
            return new Builder(node);
         }
      }
      #endregion
      #region Serialization

      [Export(typeof(ISerializerDelegate))]
      [ExcludeFromCodeCoverage]
      internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<SqlMultisetIntersection> {

         const long uniqueKey = 639276722928477727L;
         public override long Key { get { return uniqueKey; } }

         protected override void WriteChildren(SqlMultisetIntersection node, SerializerContext ctx) {
            ctx.Write(node.Left);
            ctx.Write(node.Operator);
            ctx.Write(node.Right);
         }

         protected override SqlMultisetIntersection CreateObject(SerializerContext ctx) {
            return new SqlMultisetIntersection(ctx.Read<SqlExpr>(), ctx.Read<SqlKeyword>(), ctx.Read<SqlExpr>());
         }
      }

      #endregion
      #region Copy
      public partial SqlMultisetIntersection Copy(
            SqlExpr left = null,
            SqlKeyword @operator = null,
            SqlExpr right = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
      {
            var newNode = SqlEmit.Instance.CreateMultisetIntersection(
               left ?? Left,
               @operator ?? Operator,
               right ?? Right);

            TrackCopy(newNode, trackerTokenSource);

            return newNode;
      }
      #endregion
      #region Replace

      protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateMultisetIntersection(
               ctx.Apply<SqlExpr>(Left),
               ctx.Apply<SqlKeyword>(Operator),
               ctx.Apply<SqlExpr>(Right)
            );
      }

      #endregion
   }
}
