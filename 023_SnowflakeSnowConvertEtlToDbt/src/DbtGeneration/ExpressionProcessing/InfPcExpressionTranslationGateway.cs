/*
 * Parses an Informatica expression string and hands the tree to the translator with a freshly
 * built context, returning the SQL expression or null.
 */
using Miberia.AnsiSql.AST;
using InfParser = Snowflake.SnowConvert.InfExpr.Parser.InfExprParser;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;

internal static class InfPcExpressionTranslationGateway
{
    internal static SqlExpr? Translate(
        string expression,
        InformaticaExpressionTranslator translator,
        Func<InformaticaExpressionTranslator.TranslationContext> contextFactory,
        bool throwWhenParserReturnsNull = false)
    {
        var parser = new InfParser();
        var infExpr = parser.ParseExpr(expression, CancellationToken.None);

        // A failed parse returns null unless the caller asks for an exception.
        if (infExpr == null)
        {
            if (throwWhenParserReturnsNull)
            {
                throw new InvalidOperationException(
                    $"Expression parser returned null for expression: {expression}");
            }

            return null;
        }

        // The context is built only after a successful parse and records the root expression
        // before translation.
        var ctx = contextFactory();
        ctx.TopLevelExpression = infExpr;
        return translator.Translate(infExpr, ctx);
    }
}
