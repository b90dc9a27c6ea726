/*
 * Does the same SQL extraction as the magic-cell processor but for Databricks string SQL elements,
 * whose Atom is the element's own Unit. It keeps the base literal handling and sums the
 * prefix-string and modulo-formatting interpolation counts.
 */
using Snowflake.SnowConvert.Databricks.AST;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.SqlStatements;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.PythonSnow.Common
{
    public class DbxStringSqlProcessor : SqlProcessor<DbxStringSqlElement>
    {
        protected override string GetSqlStatementArgumentValue(DbxStringSqlElement node)
        {
            // Unit is cast to Atom; its text, the notebook JSON's string, is decoded and
            // returned wrapped in triple double quotes.
            var text = ((Atom)node.Unit).Text;
            // JSON-quoted text is decoded first, so escapes such as \n become real characters
            // before the text is wrapped.
            return $"\"\"\"{(text.StartsWith('"') ? System.Text.Json.JsonSerializer.Deserialize<string>(text) : text)}\"\"\"";
        }

        protected override int GetInterpolationCount(DbxStringSqlElement node, string sqlLiteral)
        {
            var interpolationCount = 0;

            // A null or empty literal counts as zero interpolations, and neither helper is called.
            if (string.IsNullOrEmpty(sqlLiteral))
            {
                return interpolationCount;
            }

            interpolationCount += GetInterpolationCountFromPrefixString(sqlLiteral);
            interpolationCount += GetInterpolationCountFromModuloFormatting(sqlLiteral);

            return interpolationCount;
        }
    }
}
