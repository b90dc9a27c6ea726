using System;
using System.CodeDom;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
   partial class SqlCastOperation {
      private static SqlCastOperation.NodeFactory factory;

      #region Factory

      private class NodeFactory : Zenletia.Common.AST.Factory<SqlCastOperation, Builder>{

         protected override SqlCastOperation CreateErrorNode(ref LocationInfo location) {
            return new SqlCastOperation(ref location);
         }

         protected override SqlCastOperation CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SqlCastOperation(text);
         }

         public override Builder CreateBuilder(SqlCastOperation node) {
            return new Builder(node);
         }
      }
      #endregion
      #region Serialization

      [Export(typeof(ISerializerDelegate))]
      [ExcludeFromCodeCoverage]
      internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<SqlCastOperation> {

         const long uniqueKey = 639051694303353435L;
         public override long Key { get { return uniqueKey; } }

         protected override void WriteChildren(SqlCastOperation node, SerializerContext ctx) {
            ctx.Write(node.Left);
            ctx.Write(node.Operator);
            ctx.Write(node.Type);
         }

         protected override SqlCastOperation CreateObject(SerializerContext ctx) {
            return new SqlCastOperation(ctx.Read<SqlExpr>(), ctx.Read<SqlKeyword>(), ctx.Read<SqlIdentifier>());
         }
      }

      #endregion
      #region Copy
      public partial SqlCastOperation Copy(
            SqlExpr left = null,
            SqlKeyword @operator = null,
            SqlIdentifier type = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
      {
            var newNode = SqlEmit.Instance.CreateCastOperation(
               left ?? Left,
               @operator ?? Operator,
               type ?? Type);

            TrackCopy(newNode, trackerTokenSource);

            return newNode;
      }
      #endregion
      #region Replace

      protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateCastOperation(
               ctx.Apply<SqlExpr>(Left),
               ctx.Apply<SqlKeyword>(Operator),
               ctx.Apply<SqlIdentifier>(Type)
            );
      }

      #endregion
   }
}
