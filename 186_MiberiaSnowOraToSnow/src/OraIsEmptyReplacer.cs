/*
 * Registered as an Ora->Snow AST delegate. It builds the replacement solely from node.Predicative
 * and node.Not and discards the original predicate node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.AnsiToSnow;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
   // Converts a collection IS [NOT] EMPTY predicate into an ARRAY_SIZE comparison.
   // For more information https://docs.oracle.com/en/database/oracle/oracle-database/19/lnpls/PLSQL-collection-methods.html#GUID-B9C44435-8E07-43DA-98D8-C3C09CF09D56
   [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
   public class OraIsEmptyReplacer : OraSingleReplaceAstDelegate<OraIsEmptyPredicate, SqlExpr, OraToSnowContext>
   {
      protected override SqlExpr NewNode(
            OraIsEmptyPredicate node,
            OraToSnowContext ctx)
      {
         // The expression under test becomes the single argument of the ARRAY_SIZE call.
         var fnInnerArgs = Sequence.Create<SqlArgumentBase, SqlComma>(Sql.Argument(node.Predicative));

         var fnCall = Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_SIZE"), Sql.ArgumentList(fnInnerArgs));

         // Example: c IS EMPTY becomes an equality of ARRAY_SIZE(c) with 0, and c IS NOT EMPTY
         // becomes a not-equal comparison with 0.
         return node.Not.HasValue
            switch {
               false => Sql.Eql(fnCall, Sql.LiteralExpr(0)),
               _ => Sql.NotEq(fnCall, Sql.LiteralExpr(0))
            };
      }
   }
}
