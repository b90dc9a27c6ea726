/*
 * Builds the placeholder expression used for a bound value in emitted SQL, chosen by the source
 * SQL type. A date is wrapped in a call to a date-casting UDF obtained from the context's UDF
 * manager. A timestamp gets an explicit TIMESTAMP cast. Any other type, including null, yields the
 * bare "?" marker.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[Export(typeof(OraBindingTransformer))]
public class OraBindingTransformer : BindingTransformer
{
    private const string JsDateUdf = "CAST_DATE_UDF";

    public SqlExpr EmitBindedExpression(
            SqlType? type,
            OraEmbeddedStatementContext ctx)
    {
        var valueDeclExpr = Sql.SingleNameExpr("?");
        return type switch
        {
            SqlType.Date => CreateUdfFunctionCall(valueDeclExpr, ctx, JsDateUdf),
            SqlType.Timestamp => Sql.ExplicitCast(valueDeclExpr, Sql.DateTimeType(Sql.Timestamp())),
            _ => valueDeclExpr
        };
    }

    private SqlFunctionExpr CreateUdfFunctionCall(SqlSingleNameExpr node, OraEmbeddedStatementContext ctx, string udfName)
    {
        // The placeholder becomes the only argument of the UDF invocation.
        var args = Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(node) });
        return ctx.UdfManager.GetUdfInvocation(udfName, args, ctx);
    }
}
