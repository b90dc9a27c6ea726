/*
 * Rewrites an IN predicate whose value is a DECODE call. The call is placed as the only projected
 * expression of a subquery expression, which then becomes the predicate's value.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
   [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
  public class OraInDecodeReplacer : OraSingleReplaceAstDelegate<SqlInPredicate, SqlInPredicate, OraToSnowContext>
   {
      protected override bool IsApplicable(
         SqlInPredicate node, 
         OraToSnowContext context)
      {
         // The name match ignores case, so decode and Decode qualify too.
         return node.InPredicateValue is SqlFunctionExpr f
            && (f.Name as SqlExprName).GetName().Equals("DECODE", StringComparison.OrdinalIgnoreCase);
      }

      protected override SqlInPredicate NewNode(
         SqlInPredicate node, 
         OraToSnowContext ctx)
      {
         var wraperValue = SqlEmit.Instance.SelectExpr(
            SqlEmit.Instance.Select(
               SfEmit.Instance.SelectBody(
                  null, new SqlExpr[] { node.InPredicateValue }, null)));

         // Only the value slot is given; the null arguments keep the predicate's other parts from
         // the original node.
         return node.Copy(null, null, wraperValue, ctx);
      }
   }
}
