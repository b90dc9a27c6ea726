/*
 * Translates the SSIS NULL(type) call into a NULL literal cast to the matching SQL type. The type
 * is looked up through the singleton SSIS type mapper using the identifier's text.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Transformations;
namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FunctionTranslators
{
    public class SsisNullFunctionTranslator : ISsisSpecialFunctionTranslator
    {
        public SqlExpr ConvertFunctionCall(SsisExpr.AST.SsisExprCall call, SsisExpressionTranslationContext ctx)
        {
            // NULL(type)
            SqlExpr translatedCall = null;
            // Up to three arguments are accepted, but only the first, the type identifier, is
            // read. If the first argument is not a plain identifier, the result stays null.
            if (call.FunctionName.Text.Equals("NULL", System.StringComparison.InvariantCultureIgnoreCase) && call.Args.Count <= 3)
            {
                if (call.Args[0] is SsisExpr.AST.SsisExprIdAccess argument)
                {
                    var sqlType = Transformations.SsisToEtlEr.SsisToSnowflakeTypeMapper.Instance.GetSqlDataTypeFromSsisType(argument.Id.Text);
                    var nullExpression = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(LiteralValue.Null));
                    translatedCall = SqlEmit.Instance.ExplicitCast(nullExpression, sqlType);
                }
            }
            return translatedCall;
        }
    }
}
