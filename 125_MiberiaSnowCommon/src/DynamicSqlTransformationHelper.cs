/*
 * Static helpers that convert an SQL expression holding dynamic SQL, such as a host variable, a
 * string literal or a concatenation, and report whether it should be treated as executable code.
 * String literals go through the embedded transformer directly, concatenations through
 * DynamicSqlTransformerToSS, and JavaScript output through DynamicSqlTransformerToJs. TContext
 * chooses the collector context. DontExecuteVariable on the context links
 * RegisterExecuteVariableInContext to later lookups by variable name.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common;

public abstract class DynamicSqlTransformationHelper<TContext> where TContext : CollectDynamicSqlInfoContext, new()
{
    public static void RegisterExecuteVariableInContext(string variableName, ToSnowContext context, bool shouldExecute)
    {
        // Inside a case statement an entry that is already true is not reset, so a branch marking
        // the variable as not executable outlasts later branches. Outside a case, each call
        // overwrites the entry. For example, inside a case with the entry true, shouldExecute true
        // leaves it true; outside, the entry becomes false.
        bool hasNoValueOrFalse =
            !context.DontExecuteVariable.ContainsKey(variableName) || !context.DontExecuteVariable[variableName];
        if (!context.IsInsideCaseStatement || hasNoValueOrFalse)
        {
            context.DontExecuteVariable[variableName] = !shouldExecute;
        }
    }

    public static bool TransformEmbeddedCodeExpression<TInContext, TOutContext>(SqlExpr expression,
        TInContext context,
        EmbeddedTransformer<TInContext, TOutContext> embeddedTransformer, out SqlExpr transformedExpr)
        where TInContext : ToSnowContext
        where TOutContext : ToSnowContext
    {
        bool shouldExecute = false;
        // A single expression in parentheses is unwrapped, so (@sql) is handled like @sql.
        if (expression is SqlParenthesizedExpr { Expr.Count: 1 } paren)
        {
            expression = paren.Expr.First;
        }

        switch (expression)
        {
            case SqlHostParameterName hp:
                transformedExpr = expression;
                if (hp.Identifier is SqlExprName sqlExprName1)
                {
                    // This is true only when the variable has an entry holding false, meaning it
                    // was registered as executable. An unknown variable or a non-name identifier
                    // gives false.
                    shouldExecute = context.DontExecuteVariable.TryGetValue(sqlExprName1.GetName(NameFormat.Fullname), out bool execute) &&
                                    !execute;
                }
                break;
            case SqlExprName sqlExprName:
                transformedExpr = expression;
                shouldExecute = context.DontExecuteVariable.TryGetValue(sqlExprName.GetName(NameFormat.Fullname), out bool shouldExecute2) &&
                                !shouldExecute2;
                break;
            case SqlLiteralExpr literalExpr:
                shouldExecute = TransformLiteralExpression(literalExpr, embeddedTransformer, out transformedExpr);
                break;
            case SqlConcatenation concatenation:
                shouldExecute =
                    TransformConcatenationExpression(concatenation, context, embeddedTransformer, out transformedExpr);
                break;
            default:
                // Other expression kinds are returned unchanged and reported as not executable.
                transformedExpr = expression;
                break;
        }

        return shouldExecute;
    }

    public static bool TransformConcatenationNode<TInContext, TOutContext>(IBuilderSlot target, out IAst ast,
        DynamicSqlTransformerToJs<TInContext, TOutContext> dynamicSqlTransformer, bool generateBuilderIfFailed = true)
        where TInContext : ToJsContext
        where TOutContext : ToSnowContext
    {
        bool result = dynamicSqlTransformer.TryTransform<TContext>(out var jsBuilder, out ast, generateBuilderIfFailed);
        // The builder is attached even when the transform failed, which happens when
        // generateBuilderIfFailed produced one from the raw text.
        if (jsBuilder != null)
        {
            target.AddExpressionWithBuilder<JSTemplateLiteral, JSTemplateLiteral.Builder>(jsBuilder);
        }

        return result;
    }

    private static bool TransformConcatenationExpression<TInContext, TOutContext>(SqlConcatenation concatenation,
        TInContext context, EmbeddedTransformer<TInContext, TOutContext> embeddedTransformer, out SqlExpr transformedExpr)
        where TInContext : ToSnowContext
        where TOutContext : ToSnowContext
    {
        var dynamicSqlTransformer =
            new DynamicSqlTransformerToSS<TInContext, TOutContext>(context, embeddedTransformer);
        var valueExpression = dynamicSqlTransformer.TryTransform<TContext>(concatenation, out var ast);
        // Both a value and an AST are required. Otherwise the original concatenation is kept and
        // false is returned.
        if (valueExpression == null || ast == null)
        {
            transformedExpr = concatenation;
            return false;
        }

        transformedExpr = valueExpression;
        return true;
    }

    private static bool TransformLiteralExpression<TInContext, TOutContext>(SqlLiteralExpr literalExpr,
        EmbeddedTransformer<TInContext, TOutContext> embeddedTransformer, out SqlExpr transformedExpr)
        where TInContext : ToSnowContext
        where TOutContext : ToSnowContext
    {
        // Only string-typed literals are candidates; other literals fall through unchanged with
        // false.
        if (AnsiTypeSolver.Instance.GetType(literalExpr) == SqlType.String)
        {
            string sqlText = literalExpr.Literal.Text;
            if (embeddedTransformer.TryTransformEmbeddedSql(sqlText, out string sqlText2, out var ast)
                && ast != null)
            {
                var sqlEmit = SqlEmit.Instance;
                transformedExpr = sqlEmit.LiteralExpr(sqlEmit.NlString(sqlText2));

                // Diagnostics from the parsed AST are stamped onto the new literal only when the
                // context was analyzed for dynamic SQL.
                if (Decorations.WasAnalyzedForDynamicSql(embeddedTransformer.Context))
                {
                    EmbeddedSqlEwiHarvester.HarvestAndStamp(ast as ICompound, transformedExpr,
                        embeddedTransformer.Context.ItemInstance,
                        embeddedTransformer.DeliversLiteralDiagnosticsInline);
                }

                return true;
            }
        }

        transformedExpr = literalExpr;
        return false;
    }
}
