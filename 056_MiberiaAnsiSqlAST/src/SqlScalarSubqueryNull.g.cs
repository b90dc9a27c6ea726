using System.CodeDom;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
   partial class SqlScalarSubqueryNull
   {
      private static SqlScalarSubqueryNull.NodeFactory factory;

      #region Factory

      private class NodeFactory : Zenletia.Common.AST.Factory<SqlScalarSubqueryNull, Builder>
      {

         protected override SqlScalarSubqueryNull CreateErrorNode(ref LocationInfo location)
         {
            return new SqlScalarSubqueryNull(ref location);
         }

         protected override SqlScalarSubqueryNull CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SqlScalarSubqueryNull(text);
         }

         public override Builder CreateBuilder(SqlScalarSubqueryNull node)
         {
            return new Builder(node);
         }
      }
      #endregion
      #region Serialization

      [Export(typeof(ISerializerDelegate))]
      [ExcludeFromCodeCoverage]
      internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlScalarSubqueryNull>
      {

         const long uniqueKey = 6393181473176646997L;
         public override long Key { get { return uniqueKey; } }

         protected override void WriteChildren(SqlScalarSubqueryNull node, SerializerContext ctx)
         {
         }

         protected override SqlScalarSubqueryNull CreateObject(SerializerContext ctx)
         {
            return new SqlScalarSubqueryNull();
         }
      }

      #endregion
      #region Copy
      public partial SqlScalarSubqueryNull Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
      {
         var newNode = SqlEmit.Instance.CreateScalarSubqueryNull(
         );

         TrackCopy(newNode, trackerTokenSource);

         return newNode;
      }
      #endregion
      #region Replace

      protected override Compound Replace(ReplacerContext ctx)
      {
         return SqlEmit.Instance.CreateScalarSubqueryNull(
         );
      }

      #endregion
   }
}
