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
            // Unit is cast to Atom, and its text is returned wrapped in double quotes.
            return $"\"{((Atom)node.Unit).Text}\"";
        }

        protected override int GetInterpolationCount(DbxStringSqlElement node, string sqlLiteral)
        {
            var interpolationCount = 0;

            // Null or empty SQL returns zero without scanning.
            if (string.IsNullOrEmpty(sqlLiteral))
            {
                return interpolationCount;
            }

            // Prefix-string and %-style counts are summed.
            interpolationCount += GetInterpolationCountFromPrefixString(sqlLiteral);
            interpolationCount += GetInterpolationCountFromModuloFormatting(sqlLiteral);

            return interpolationCount;
        }
    }
}
