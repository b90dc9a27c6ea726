/*
 * Replaces CAST(TD_YEAR_BEGIN(...) AS ...) with a call to the helper PUBLIC.TD_YEAR_BEGIN_UDF and
 * registers that helper with the context's UDF manager. The new call takes a single argument, the
 * name of the cast target type, and the inner call's own arguments are not passed on.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdYearBeginCastFunctionReplacer : TdSingleReplaceAstDelegate<TdCast, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string YearBeginUdf = "TD_YEAR_BEGIN_UDF";
        private const string PublicYearBeginUdf = "PUBLIC.TD_YEAR_BEGIN_UDF";

        protected override bool IsApplicable(TdCast node, T12ToSnowReplacerContext context) =>
            Miberia.Snow.Common.NamingUtils.GetNonTopLevelObjectName(node.Expr).Equals("TD_YEAR_BEGIN");


        protected override SqlFunctionExpr NewNode(TdCast node, T12ToSnowReplacerContext ctx)
        {
            var castSpecName = this.GetCastArgumentName(node);

            var argList = new List<SqlArgumentBase>
                    {
                        Sql.Argument(castSpecName)
                    };

            // With no UDF manager in the context, no helper is registered, but the call to it is
            // still emitted.
            ctx.UdfManager?.AddUDF(YearBeginUdf, ctx);

            return Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)PublicYearBeginUdf),
                Sql.ArgumentList(argList));
        }

        private SqlSingleNameExpr GetCastArgumentName(TdCast node)
        {
            string name = string.Empty;

            if (CastSpecificationUtils.GetTargetDataType(node) is SqlDateTimeType sqlDataTimeType)
            {
                // Only a date-time target of date kind yields DATE. Any other target gives an
                // identifier with an empty name.
                name = sqlDataTimeType.DateTime is SqlDate ? "DATE" : string.Empty;
            }

            return Sql.SingleNameExpr(Sql.Ident(name));
        }
    }
}
