/*
 * Builds the Snowflake replacement for DBMS_UTILITY.GET_TIME and exposes the package and member
 * names the replacers match against. The expression is FLOOR(DATE_PART(EPOCH_MILLISECOND,
 * CURRENT_TIMESTAMP) / 10), which counts hundredths of a second. For example, 1,234,567 ms becomes
 * 123456.7 and floors to 123456.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
    internal static class OraDbmsUtilityGetTimeSnowflakeExpression
    {
        /// <summary>
        /// Splitting yields Package DBMS_UTILITY and Member GET_TIME from one literal.
        /// </summary>
        private static readonly string[] PackageMember = "DBMS_UTILITY.GET_TIME".Split('.');
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        /// <summary>
        /// Dividing milliseconds by 10 gives centiseconds, and FLOOR drops the fractional
        /// remainder.
        /// </summary>
        private const int CentisecondDivisor = 10;

        internal static string Package => PackageMember[0];

        internal static string Member => PackageMember[1];

        internal static SqlExpr Build(bool aliasAsGetTime)
        {
            // DATE_PART(EPOCH_MILLISECOND, CURRENT_TIMESTAMP)
            var datePartCall = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"DATE_PART"),
                Sql.ArgumentList((new List<SqlArgumentBase>
                {
                    Sql.Argument(Sql.SingleNameExpr((SqlIdent)"EPOCH_MILLISECOND")),
                    Sql.Argument(Sql.FunctionExpr(
                        Sql.SingleNameExpr((SqlIdent)"CURRENT_TIMESTAMP"),
                        null))
                })));

            // DATE_PART(EPOCH_MILLISECOND, CURRENT_TIMESTAMP) / 10
            var divided = Sql.Div(datePartCall,
                Sql.SignedNumericLiteral(Sql.Literal(CentisecondDivisor), null));

            // FLOOR(DATE_PART(EPOCH_MILLISECOND, CURRENT_TIMESTAMP) / 10)
            var floorCall = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"FLOOR"),
                Sql.ArgumentList((new List<SqlArgumentBase>
                {
                    Sql.Argument(divided)
                })));

            // Without an alias the bare FLOOR call is returned, so the expression can sit inside a
            // larger expression.
            if (!aliasAsGetTime)
            {
                return floorCall;
            }

            // The alias reuses Member, giving "FLOOR(...) AS GET_TIME" with an explicit AS
            // keyword.
            return Sql.ExprAlias(floorCall, Sql.AsClause(Sql.SimpleName((SqlIdent)Member), aas: true));
        }
    }
}
