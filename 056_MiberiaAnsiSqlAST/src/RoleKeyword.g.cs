using System.CodeDom;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
   partial class SqlRoleKeyword {
      private static SqlRoleKeyword.NodeFactory factory;

      #region Factory

      private class NodeFactory : Zenletia.Common.AST.Factory<SqlRoleKeyword, Builder>{

         protected override SqlRoleKeyword CreateErrorNode(ref LocationInfo location) {
            return new SqlRoleKeyword(ref location);
         }

         protected override SqlRoleKeyword CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SqlRoleKeyword(text);
         }

         public override Builder CreateBuilder(SqlRoleKeyword node) {
            return new Builder(node);
         }
      }
      #endregion
      #region Serialization

      [Export(typeof(ISerializerDelegate))]
      [ExcludeFromCodeCoverage]
      internal class Serializer: Zenletia.Common.AST.Lexical.LexicalSerializer<SqlRoleKeyword> {

         const long uniqueKey = 6390777252235169624L;
         public override long Key { get { return uniqueKey; } }

         protected override void Write(SqlRoleKeyword node, SerializerContext ctx) {
         }

         protected override SqlRoleKeyword CreateObject(string lexeme, SerializerContext ctx) {
            return new SqlRoleKeyword();
         }
      }

      #endregion
      #region Copy
      public partial SqlRoleKeyword Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
      {
            var newNode = SqlEmit.Instance.CreateRoleKeyword(
               );

            TrackCopy(newNode, trackerTokenSource);

            return newNode;
      }
      #endregion
   }
}
