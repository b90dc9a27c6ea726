/*
 * Extracts SQL from Databricks magic SQL cells for the shared SqlProcessor pipeline. It returns
 * the statement text as a triple-quoted literal, strips Python quote delimiters from literals, and
 * counts interpolations by summing the two base-class counters.
 */
using System;
using Snowflake.SnowConvert.Databricks.AST;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.SqlStatements;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.PythonSnow.Common
{
    public class DbxMagicSqlProcessor : SqlProcessor<DbxMagicSqlElement>
    {
        protected override string GetSqlStatementArgumentValue(DbxMagicSqlElement node)
        {
            // Command.Unit is cast to Atom, which throws for any other node type. Its text, the
            // notebook JSON's string, is decoded and returned wrapped in triple double quotes.
            var text = ((Atom)node.Command.Unit).Text;
            // For example, Atom text "SELECT 1", with its JSON quotes, is decoded to SELECT 1 and
            // returned as """SELECT 1""". Text without a leading quote is used as it is.
            return $"\"\"\"{(text.StartsWith('"') ? System.Text.Json.JsonSerializer.Deserialize<string>(text) : text)}\"\"\"";
        }

        protected override string GetStringLiteralValue(string substring)
        {
            // The triple-quote arms come before the single-quote ones, so """x""" yields x rather
            // than ""x"". The { } pattern sends null to the default, and unquoted text returns
            // null.
            return substring switch
            {
                { } when substring.StartsWith("\"\"\"") && substring.EndsWith("\"\"\"") => substring[3..^3],
                { } when substring.StartsWith("'''") && substring.EndsWith("'''") => substring[3..^3],
                { } when substring.StartsWith('"') && substring.EndsWith('"') => substring[1..^1],
                { } when substring.StartsWith("'") && substring.EndsWith("'") => substring[1..^1],
                _ => null
            };
        }

        protected override int GetInterpolationCount(DbxMagicSqlElement node, string sqlLiteral)
        {
            var interpolationCount = 0;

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
