using System.CodeDom;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
   partial class SqlPredictExpr {
      private static SqlPredictExpr.NodeFactory factory;

      #region Factory

      private class NodeFactory : Zenletia.Common.AST.Factory<SqlPredictExpr, Builder>{

         protected override SqlPredictExpr CreateErrorNode(ref LocationInfo location) {
            return new SqlPredictExpr(ref location);
         }

         protected override SqlPredictExpr CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SqlPredictExpr(text);
         }

         public override Builder CreateBuilder(SqlPredictExpr node) {
            return new Builder(node);
         }
      }
      #endregion
      #region Serialization

      [Export(typeof(ISerializerDelegate))]
      [ExcludeFromCodeCoverage]
      internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<SqlPredictExpr> {

         const long uniqueKey = 639276724419317884L;
         public override long Key { get { return uniqueKey; } }

         protected override void WriteChildren(SqlPredictExpr node, SerializerContext ctx) {
            ctx.Write(node.PredictKeyword);
            ctx.Write(node.LeftParen);
            ctx.Write(node.Clause);
            ctx.Write(node.RightParen);
         }

         protected override SqlPredictExpr CreateObject(SerializerContext ctx) {
            return new SqlPredictExpr(ctx.Read<SqlNonreservedKeyword>(), ctx.Read<SqlPunctuator>(), ctx.Read<SqlScriptElement>(), ctx.Read<SqlPunctuator>());
         }
      }

      #endregion
      #region Copy
      public partial SqlPredictExpr Copy(
            SqlNonreservedKeyword predictKeyword = null,
            SqlPunctuator leftParen = null,
            SqlScriptElement clause = null,
            SqlPunctuator rightParen = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
      {
            var newNode = SqlEmit.Instance.CreatePredictExpr(
               predictKeyword ?? PredictKeyword,
               leftParen ?? LeftParen,
               clause ?? Clause,
               rightParen ?? RightParen);

            TrackCopy(newNode, trackerTokenSource);

            return newNode;
      }
      #endregion
      #region Replace

      protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreatePredictExpr(
               ctx.Apply<SqlNonreservedKeyword>(PredictKeyword),
               ctx.Apply<SqlPunctuator>(LeftParen),
               ctx.Apply<SqlScriptElement>(Clause),
               ctx.Apply<SqlPunctuator>(RightParen)
            );
      }

      #endregion
   }
}
