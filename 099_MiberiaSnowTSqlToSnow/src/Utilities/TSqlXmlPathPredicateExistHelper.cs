/*
 * Builds the Snowflake call to the XML path-predicate helper. It registers the helper with the
 * context's UDF manager when one exists. It then passes the document text, the resolved step list,
 * the attribute name and the comparison value.
 */
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Lowers the qualified-path subset of SQL Server's
    /// <c>xml.exist(N'//ns:step[@attr = sql:variable("@x")]')</c> to an emitted
    /// call of the runtime helper <c>SSC_XML_PATH_PREDICATE_EXISTS</c>.
    /// </summary>
    public static class TSqlXmlPathPredicateExistHelper
    {
        public const string HelperName = "SSC_XML_PATH_PREDICATE_EXISTS";
        private static SqlEmit Sql => SqlEmit.Instance;

        public static SqlExpr Call(SqlExpr documentText, TSqlXmlPredicatedExistPath path, SqlExpr value, TSqlToSnowContext ctx)
        {
            ctx.UdfManager?.AddUDF(HelperName, ctx);

            // Each step becomes a two-element array of namespace URI and local name, kept in path
            // order, and the arrays are then wrapped in one outer ARRAY_CONSTRUCT.
            var steps = path.Steps
                .Select(step => TSqlXmlNodeEmit.Function("ARRAY_CONSTRUCT",
                    Sql.LiteralExpr(step.Uri), Sql.LiteralExpr(step.LocalName)))
                .ToArray();
            // Child-text paths carry no attribute, so SQL NULL fills that argument slot.
            SqlExpr attributeName = path.AttributeName != null
                ? Sql.LiteralExpr(path.AttributeName)
                : Sql.LiteralExpr(SqlLiteral.Null);

            return TSqlXmlNodeEmit.Function(CommonUtils.PublicSchema + ".SSC_XML_PATH_PREDICATE_EXISTS",
                documentText,
                TSqlXmlNodeEmit.Function("ARRAY_CONSTRUCT", steps),
                attributeName,
                value);
        }
    }
}
