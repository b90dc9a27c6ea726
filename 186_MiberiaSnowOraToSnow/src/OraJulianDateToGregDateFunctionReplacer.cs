/*
 * Rewrites an Oracle TO_DATE call whose format argument is the literal 'J' into a call to a
 * Julian-to-Gregorian UDF. IsApplicable filters the calls, and NewNode then passes both original
 * arguments to the invocation built by the context's UdfManager.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraJulianDateToGregDateFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {

        private const string ToDateUdf = "JULIAN_TO_GREGORIAN_DATE_UDF";
        private const string JulianDateFormat = "'J'";

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override object SelectionKey => "TO_DATE";

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // Only the two-argument form qualifies, so TO_DATE(x) or a three-argument call is left
            // unchanged.
            if (node.ArgumentList.Arguments.Count == 2)
            {
                var forth = (node.ArgumentList.Arguments[1] as SqlArgument)?.Expr as SqlLiteralExpr;
                // The match includes the literal's quotes and ignores case, so 'j' matches but
                // 'JSP' does not.
                return JulianDateFormat.Equals(forth?.Literal.Text, StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

      protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
      {
          var emit = SqlEmit.Instance;
          var args = emit.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
              new List<SqlArgumentBase>
              {
                  node.ArgumentList.Arguments.First,
                  node.ArgumentList.Arguments[1],
              }));
          return ctx.UdfManager.GetUdfInvocation(ToDateUdf, args, ctx);
      }

    }
}
