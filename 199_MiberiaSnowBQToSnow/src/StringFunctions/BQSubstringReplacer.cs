using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.StringFunctions
{
    //BQ method
    //https://cloud.google.com/bigquery/docs/reference/standard-sql/string_functions
    //The start_position of the first character is 1, the start_position of the second character is 2 etc.
    //BigQuery, like Snowflake, allows negative values for start_position where the last character is position -1, the second to last is -2 etc.
    //If start_position is 0, the start of the returned string is the first character in the given string value.
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQSubstringReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, BQToSnowContext>
    {
        private const int DefaultStartPosition = 1;

        protected override object[] GetSelectionKeys() => new object[]
        {
            "SUBSTR", "SUBSTRING"
        };

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            // Assumes at least a string and a start argument; a call with fewer fails on indexing.
            var arguments = node.ArgumentList.Arguments.ToList();
            SqlArgument inputString = CreatePositionArgumentValidation(arguments[0], arguments[1]);
            arguments[1] = inputString;
            var newNode = node.Copy(null, Sql.ArgumentList(arguments), ctx);
            return newNode;
        }

        /// <summary>
        /// Only positions before the start of the string are clamped; for 'abc', -5 becomes 1 while
        /// -3 and 0 are passed through.
        /// </summary>
        private SqlArgument CreatePositionArgumentValidation(SqlExpr inputString, SqlExpr posArgument)
        {
            // Builds IFF(pos < -LENGTH(str), 1, pos), so the position expression appears twice in
            // the output and is evaluated twice.
            var dynamicIF = Sql.FunctionExpr(Sql.SingleNameExpr("IFF"),
                            Sql.ArgumentList(Sql.Argument(Sql.Lt(posArgument, Sql.Negate(Sql.FunctionExpr
                            (Sql.SingleNameExpr("LENGTH"), Sql.ArgumentList(Sql.Argument(inputString)))))), Sql.Argument(Sql.LiteralExpr(DefaultStartPosition)), Sql.Argument(posArgument)));

            return Sql.Argument(dynamicIF);
        }
    }
}
