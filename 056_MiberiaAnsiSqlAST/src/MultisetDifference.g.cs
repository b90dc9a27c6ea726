using System.CodeDom;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
   partial class SqlMultisetDifference {
      private static SqlMultisetDifference.NodeFactory factory;

      #region Factory

      private class NodeFactory : Zenletia.Common.AST.Factory<SqlMultisetDifference, Builder>{

         protected override SqlMultisetDifference CreateErrorNode(ref LocationInfo location) {
            return new SqlMultisetDifference(ref location);
         }

         protected override SqlMultisetDifference CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SqlMultisetDifference(text);
         }

         public override Builder CreateBuilder(SqlMultisetDifference node) {
            return new Builder(node);
         }
      }
      #endregion
      #region Serialization

      [Export(typeof(ISerializerDelegate))]
      [ExcludeFromCodeCoverage]
      internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<SqlMultisetDifference> {

         const long uniqueKey = 639276722920936135L;
         public override long Key { get { return uniqueKey; } }

         protected override void WriteChildren(SqlMultisetDifference node, SerializerContext ctx) {
            ctx.Write(node.Left);
            ctx.Write(node.Operator);
            ctx.Write(node.Right);
         }

         protected override SqlMultisetDifference CreateObject(SerializerContext ctx) {
            return new SqlMultisetDifference(ctx.Read<SqlExpr>(), ctx.Read<SqlKeyword>(), ctx.Read<SqlExpr>());
         }
      }

      #endregion
      #region Copy
      public partial SqlMultisetDifference Copy(
            SqlExpr left = null,
            SqlKeyword @operator = null,
            SqlExpr right = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
      {
            var newNode = SqlEmit.Instance.CreateMultisetDifference(
               left ?? Left,
               @operator ?? Operator,
               right ?? Right);

            TrackCopy(newNode, trackerTokenSource);

            return newNode;
      }
      #endregion
      #region Replace

      protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateMultisetDifference(
               ctx.Apply<SqlExpr>(Left),
               ctx.Apply<SqlKeyword>(Operator),
               ctx.Apply<SqlExpr>(Right)
            );
      }

      #endregion
   }
}
