using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Utilities;

public static class TSqlXmlDescendantAttributeExistHelper
{
    public const string HelperName = "SSC_XML_DESCENDANT_ATTRIBUTE_EQUALS";

    public static SqlExpr Call(SqlExpr documentText, TSqlXmlDescendantAttributePath path, SqlExpr value, TSqlToSnowContext ctx)
    {
        // Registers the helper UDF so its definition is emitted with the output.
        ctx.UdfManager?.AddUDF(HelperName, ctx);

        // The helper is referenced through the PUBLIC schema.
        return TSqlXmlNodeEmit.Function(
            $"{CommonUtils.PublicSchema}.{HelperName}",
            [documentText, SqlEmit.Instance.LiteralExpr(path.ElementName), SqlEmit.Instance.LiteralExpr(path.AttributeName), value]);
    }
}
