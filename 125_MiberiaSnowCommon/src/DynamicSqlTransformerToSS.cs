/*
 * Turns a dynamic SQL expression back into an SQL expression after converting its text.
 * TryTransform collects placeholder-marked text from the node and passes it through the embedded
 * transformer. GenerateConcatenation then rebuilds the result as a chain of string literals and
 * the original placeholder expressions. Null is returned when no text is collected or the
 * transform yields no code.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Give a dynamic sql code we transform the dynamic SQL to a SS Sql Expr.
/// </summary>
/// <typeparam name="TInContext">The input context</typeparam>
/// <typeparam name="TOutContext">The output context</typeparam>
public class DynamicSqlTransformerToSS<TInContext, TOutContext>
    where TInContext : ToSnowContext
    where TOutContext : ToSnowContext
{
    private readonly EmbeddedTransformer<TInContext, TOutContext> embeddedTransformer;

    public DynamicSqlTransformerToSS(TInContext ctx, EmbeddedTransformer<TInContext, TOutContext> embeddedTransformer)
    {
        SnowContext = ctx;
        this.embeddedTransformer = embeddedTransformer;
    }

    public ToSnowContext SnowContext { get; private set; }

    public SqlExpr TryTransform<TContext>(SqlExpr node, out IAst ast) where TContext : CollectDynamicSqlInfoContext, new()
    {
        SqlExpr result = null;
        ast = null;
        var collector = SnowContext.TransformationVisitors.GetCollector<TContext>(
            "DynamicSqlCollectorContract");
        var context = new TContext {Context = SnowContext};

        // This runs before the collector. Afterwards, the context's
        // FirstInterpolatedExpressionNumber is passed on as the lowest placeholder number to
        // substitute.
        context.NumberAfterEnclosingPlaceholders(node);
        collector.Execute(node, context, null);
        string concatenatedText = context.ConcatenatedSqlBuilder.ToString();
        if (!string.IsNullOrEmpty(concatenatedText))
        {
            embeddedTransformer.Source = node;
            result = TransformDynamicCode(concatenatedText,
                context.InterpolatedExpressions,
                context.FirstInterpolatedExpressionNumber, out ast);
        }

        return result;
    }

    #region Private Methods

    private SqlExpr ConcatenateLiteral(SqlEmit sql, SqlExpr result, SqlExpr exprToConcat)
    {
        // The first piece becomes the result by itself. Each later piece is added on the right,
        // giving Concatenation(Concatenation(a, b), c), and a code made of one placeholder yields
        // that expression alone.
        if (result != null)
        {
            return sql.Concatenation(result, exprToConcat);
        }

        return exprToConcat;
    }

    private SqlExpr GenerateConcatenation(string code,
        Dictionary<string, SqlCompound> interpolatedExpressions, int firstNumber)
    {
        var matches = ProcedureConstants.DynamicSqlPlaceholderPattern.Matches(code);
        // The map is copied with case-insensitive keys, so a placeholder whose case changed during
        // conversion still finds its expression. A token with no entry throws
        // KeyNotFoundException.
        var concatenatedDictionary = new Dictionary<string, SqlCompound>(interpolatedExpressions,
            StringComparer.OrdinalIgnoreCase);
        var sqlEmit = SqlEmit.Instance;
        SqlExpr result = null;
        int lastIndex = 0;
        foreach (Match match in matches)
        {
            // The number in which we found the @snowCodeBlockPlaceholder must be greater or equal to the taken inside the case statement
            if (CollectDynamicSqlInfoContext.ParsePlaceholderNumber(match.Value) >= firstNumber)
            {
                if (lastIndex != match.Index)
                {
                    string word = code.Substring(lastIndex, match.Index - lastIndex);
                    var castLiteralExpr = sqlEmit.LiteralExpr(sqlEmit.NlString(word));
                    result = ConcatenateLiteral(sqlEmit, result, castLiteralExpr);
                }

                lastIndex = match.Index + match.Length;
                var expr = (SqlExpr) concatenatedDictionary[match.Value];
                result = ConcatenateLiteral(sqlEmit, result, expr);
            }
        }

        // Text after the last substituted placeholder becomes a final literal, or the whole code
        // does when nothing was substituted.
        if (lastIndex != code.Length)
        {
            string word = code.Substring(lastIndex);
            var castLiteralExpr = sqlEmit.LiteralExpr(sqlEmit.NlString(word));
            result = ConcatenateLiteral(sqlEmit, result, castLiteralExpr);
        }

        return result;
    }

    private SqlExpr TransformDynamicCode(string concatenatedText,
        Dictionary<string, SqlCompound> interpolatedExpressions, int firstNumber, out IAst ast)
    {
        var context = embeddedTransformer.Context;
        embeddedTransformer.TryTransformEmbeddedSql(concatenatedText, out string parsedCode, out ast);
        // On an empty parse result null is returned, though ast may still have been set by the
        // transform.
        if (!string.IsNullOrEmpty(parsedCode))
        {
           var sqlExpr = this.GenerateConcatenation(parsedCode, interpolatedExpressions, firstNumber);
            if (Decorations.WasAnalyzedForDynamicSql(context))
            {
                // Unlike the literal path in DynamicSqlTransformationHelper, the last argument
                // here is fixed at false.
                EmbeddedSqlEwiHarvester.HarvestAndStamp(ast as ICompound, sqlExpr, context.ItemInstance, false);
            }

            return sqlExpr;
        }

        return null;
    }

    #endregion
}
