/*
 * Builds trim calls whose subject is first wrapped as COLLATE(column, empty string literal), and
 * detects a trim-characters argument that is a literal of only whitespace. The class is exported
 * through MEF as the ITrimWithCollationGenerationHelper implementation.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Utilities
{
    [Export(typeof(ITrimWithCollationGenerationHelper))]
    public class TdTrimWithCollationGenerator: ITrimWithCollationGenerationHelper
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        public bool CharactersArgumentIsEmptyOrWhiteSpace(SqlExpr expression)
        {
            // Only a literal qualifies. Quotes are removed before the test, so '' and '   ' return
            // true, while a column or any other expression returns false.
            return (expression is SqlLiteralExpr literalExpression) &&
                string.IsNullOrWhiteSpace(LiteralEmitterUtils.RemoveQuotes(literalExpression.Literal.Text));
        }

        public SqlFunctionExpr CreateTrimWithCollate(SqlExpr columnName, SqlExpr trimCharacters, string trimFunctionName)
        {
            // Result shape is name(COLLATE(column, ''), characters). With RTRIM this gives
            // RTRIM(COLLATE(col, ''), ' ').
            List<SqlArgumentBase> arguments = [
                    Sql.Argument(CreateFirstCollate(columnName)),
                    Sql.Argument(trimCharacters)
                ];

            return Sql.FunctionExpr(
                    Sql.SingleNameExpr(trimFunctionName),
                    Sql.ArgumentList(arguments));
        }

        private SqlFunctionExpr CreateFirstCollate(SqlExpr columnName)
        {
            List<SqlArgumentBase> collateArguments = [
                    Sql.Argument(columnName),
                    Sql.Argument(Sql.LiteralExpr(string.Empty))
                ];

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("COLLATE"),
                Sql.ArgumentList(collateArguments));
        }
    }
}
