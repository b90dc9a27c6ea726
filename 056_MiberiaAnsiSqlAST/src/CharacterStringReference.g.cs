using System.CodeDom;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
   partial class SqlCharacterStringReference {
      private static SqlCharacterStringReference.NodeFactory factory;

      #region Factory

      private class NodeFactory : Zenletia.Common.AST.Factory<SqlCharacterStringReference, Builder>{

         protected override SqlCharacterStringReference CreateErrorNode(ref LocationInfo location) {
            return new SqlCharacterStringReference(ref location);
         }

         protected override SqlCharacterStringReference CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SqlCharacterStringReference(text);
         }

         public override Builder CreateBuilder(SqlCharacterStringReference node) {
            return new Builder(node);
         }
      }
      #endregion
      #region Serialization

      [Export(typeof(ISerializerDelegate))]
      [ExcludeFromCodeCoverage]
      internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<SqlCharacterStringReference> {

         const long uniqueKey = 6390777085796531632L;
         public override long Key { get { return uniqueKey; } }

         protected override void WriteChildren(SqlCharacterStringReference node, SerializerContext ctx) {
            ctx.Write(node.StartingPosition);
            ctx.Write(node.Length);
         }

         protected override SqlCharacterStringReference CreateObject(SerializerContext ctx) {
            return new SqlCharacterStringReference(ctx.Read<SqlNumericLiteral<int>>(), ctx.Read<SqlNumericLiteral<int>>());
         }
      }

      #endregion
      #region Copy
      public partial SqlCharacterStringReference Copy(
            SqlNumericLiteral<int> startingPosition = null,
            SqlNumericLiteral<int> length = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
      {
            var newNode = SqlEmit.Instance.CreateCharacterStringReference(
               startingPosition ?? StartingPosition,
               length ?? Length);

            TrackCopy(newNode, trackerTokenSource);

            return newNode;
      }
      #endregion
      #region Replace

      protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateCharacterStringReference(
               ctx.Apply<SqlNumericLiteral<int>>(StartingPosition),
               ctx.Apply<SqlNumericLiteral<int>>(Length)
            );
      }

      #endregion
   }
}
