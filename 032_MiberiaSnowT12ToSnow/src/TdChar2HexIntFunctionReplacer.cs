/*
 * Rewrites calls named CHAR2HEXINT, in any letter case, into calls to the user-defined function
 * PUBLIC.CHAR2HEXINT_UDF. NewNode first registers CHAR2HEXINT_UDF with the context's UDF manager,
 * then returns a copy of the call under the new name.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdChar2HexIntFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string Char2HexInt = "CHAR2HEXINT";
        private const string Char2HexIntUDF = Char2HexInt + "_UDF";

        protected override object SelectionKey { get { return Char2HexInt; } }

        protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
        {
            // Compares the call's name to CHAR2HEXINT without regard to letter case.
            return (node.Name as SqlExprName)
                .GetName()
                .Equals(Char2HexInt, StringComparison.OrdinalIgnoreCase);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
        {
            // Registration is skipped when the context has no UDF manager, but the call is still
            // renamed.
            ctx.UdfManager?.AddUDF(Char2HexIntUDF, ctx);
            // The name is parsed from text and then written back in simple qualified form as the
            // copied call's name.
            SqlName udfNameExpr = CommonUtils.EmitSqlName("PUBLIC.CHAR2HEXINT_UDF");
            var newFunction = node.Copy(
                name: CommonUtils.EmitSqlExprName(udfNameExpr.GetName(NameFormat.SimpleQualified)),
                argumentList: null);
            return newFunction;
        }
    }
}
