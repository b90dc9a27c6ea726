using System.CodeDom;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
   partial class SqlJsonAggregate {
      private static SqlJsonAggregate.NodeFactory factory;

      #region Factory

      private class NodeFactory : Zenletia.Common.AST.Factory<SqlJsonAggregate, Builder>{

         protected override SqlJsonAggregate CreateErrorNode(ref LocationInfo location) {
            return new SqlJsonAggregate(ref location);
         }

         protected override SqlJsonAggregate CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SqlJsonAggregate(text);
         }

         public override Builder CreateBuilder(SqlJsonAggregate node) {
            return new Builder(node);
         }
      }
      #endregion
      #region Serialization

      [Export(typeof(ISerializerDelegate))]
      [ExcludeFromCodeCoverage]
      internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<SqlJsonAggregate> {

         const long uniqueKey = 639931717894239277L;
         public override long Key { get { return uniqueKey; } }

         protected override void WriteChildren(SqlJsonAggregate node, SerializerContext ctx) {
            ctx.Write(node.Transforms);
         }

         protected override SqlJsonAggregate CreateObject(SerializerContext ctx) {
            return new SqlJsonAggregate(ctx.Read<SqlTransformExpr>());
         }
      }

      #endregion
      #region Copy
      public partial SqlJsonAggregate Copy(
            SqlTransformExpr transforms = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
      {
            var newNode = SqlEmit.Instance.CreateJsonAggregate(
               transforms ?? Transforms);

            TrackCopy(newNode, trackerTokenSource);

            return newNode;
      }
      #endregion
      #region Replace

      protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateJsonAggregate(
               ctx.Apply<SqlTransformExpr>(Transforms)
            );
      }

      #endregion
   }
}
