using Miberia.RS.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.RSToSnow {
    /// <summary>
    /// Translates Redshift <c>SYSDATE</c> into a Snowflake <c>SYSDATE()</c>
    /// function call with an empty argument list.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSSysdateFunctionReplacer :
        SingleReplaceAstDelegate<RSSysdateFunction, SqlFunctionExpr, RSToSnowContext> {
        /// <inheritdoc />
        protected override SqlFunctionExpr NewNode(
            RSSysdateFunction node, RSToSnowContext ctx) {
            // An empty argument list makes the output "SYSDATE()" with parentheses and not the
            // bare keyword.
            var p = Sql.ArgumentList();
            var fn = Sql.FunctionExpr(
                Sql.SingleNameExpr("SYSDATE"),
                p);
            return fn;
        }
    }
}
