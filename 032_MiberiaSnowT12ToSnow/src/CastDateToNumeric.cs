/*
 * Turns a cast from a date to a numeric type into a call to a user-defined function whose only
 * argument is the cast operand. Any numeric format picture on the cast is then converted, and the
 * result is registered as numeric.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.Snow.Common;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow
{
    public static class CastDateToNumeric
    {
        private const string DATETOINTUDF = "DATE_TO_INT_UDF";

        public static bool IsCastDateToNumeric (SqlCast node, SqlType type)
        {
            return CastSpecificationUtils.IsTypeDate(type) && CastSpecificationUtils.IsTargetNumeric(node);
        }

        public static SqlExpr TransformCastDateToNumeric (SqlCast node, T12ToSnowReplacerContext ctx)
        {
            // The function is registered only when a UDF manager exists, but the call below is
            // emitted either way.
            ctx.UdfManager?.AddUDF(DATETOINTUDF, ctx);
            SqlEmit emit = SqlEmit.Instance;

            // The call is qualified with the PUBLIC schema, so it resolves to that schema's copy
            // of the function.
            SqlExprName udfName = CommonUtils.EmitSqlExprName($"PUBLIC.{DATETOINTUDF}");
            SqlExpr castOperandExpr = CastSpecificationUtils.ObtainCastOperandExpr(node);

            SqlExpr functionExpr = emit.FunctionExpr(udfName, emit.ArgumentList(new List<SqlArgumentBase> { emit.Argument(castOperandExpr) }));

            return CastSpecificationUtils.ConvertAndRegisterNumericFormatPicture(node, functionExpr, SqlType.Numeric, ctx);
        }
    }
}
