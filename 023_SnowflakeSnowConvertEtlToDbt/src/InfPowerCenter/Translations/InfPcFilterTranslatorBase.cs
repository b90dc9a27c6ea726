using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

public abstract class InfPcFilterTranslatorBase : BaseGenericTransformationTranslator<FilterTransformation>
{
    /// <summary>
    /// Shared filter plan: the output columns, the raw filter condition and the transformation name.
    /// A NULL or blank filter condition means no condition.
    /// </summary>
    internal sealed record FilterPlan
    {
        public required IReadOnlyList<Column> OutputColumns { get; init; }
        public required string? FilterConditions { get; init; }
        public required string TransformationName { get; init; }

        /// <summary>
        /// Whitespace-only text counts as no condition, the same test BuildFilterPlan uses for its
        /// warning.
        /// </summary>
        public bool HasCondition => !string.IsNullOrWhiteSpace(FilterConditions);
    }

    /// <summary>
    /// Builds the plan and logs a warning when the filter condition is blank.
    /// </summary>
    internal static FilterPlan BuildFilterPlan(FilterTransformation transformation, Microsoft.Extensions.Logging.ILogger? logger)
    {
        // The warning is only logged when a logger is supplied; a null logger silently yields the
        // same TRUE plan.
        if (string.IsNullOrWhiteSpace(transformation.FilterConditions) && logger != null)
        {
            logger.LogWarning("Filter transformation '{TransformationName}' has no filter conditions, will use TRUE condition", transformation.Name);
        }

        return new FilterPlan
        {
            OutputColumns = transformation.OutputColumns,
            FilterConditions = transformation.FilterConditions,
            TransformationName = transformation.Name,
        };
    }

    /// <summary>
    /// The shared translation fallback. A blank condition, or one that cannot be translated,
    /// yields TRUE (the latter with a logged warning).
    /// </summary>
    internal static SqlExpr? BuildFilterPredicate(FilterPlan plan, Func<string, SqlExpr?> translate, Microsoft.Extensions.Logging.ILogger? logger = null, bool wrapNonBooleanAsTruthy = false)
    {
        if (!plan.HasCondition)
        {
            return Sql.LiteralExpr(LiteralValue.True);
        }

        // HasCondition is true here, so the condition is neither null nor whitespace.
        var translated = translate(plan.FilterConditions!);

        // A translator returning null means the expression could not be converted; the filter then
        // keeps every row instead of failing the model.
        if (translated is null)
        {
            if (logger != null)
            {
                logger.LogWarning(
                    "Filter transformation '{TransformationName}' condition '{FilterCondition}' could not be translated; falling back to TRUE (pass-all), which keeps all rows.",
                    plan.TransformationName,
                    plan.FilterConditions);
            }
            return Sql.LiteralExpr(LiteralValue.True);
        }

        // Only the folded dbt path asks for wrapping; by default the translated expression is
        // returned as is.
        return wrapNonBooleanAsTruthy ? WrapAsTruthy(translated) : translated;
    }

    /// <summary>The shared dbt predicate: builds the plan and the predicate, wrapping non-boolean results as truth tests.</summary>
    public static SqlExpr? BuildFoldedFilterPredicate(FilterTransformation filter, Func<string, SqlExpr?> translate, Microsoft.Extensions.Logging.ILogger? logger = null)
        => BuildFilterPredicate(BuildFilterPlan(filter, logger), translate, logger, wrapNonBooleanAsTruthy: true);

    /// <summary>
    /// Informatica filter conditions are often a bare flag, but a WHERE clause requires a boolean
    /// expression. A non-boolean expression is therefore rewritten to the truth test
    /// <c>translated != 0</c>. Genuinely-boolean expressions (comparisons, NOT, logical,
    /// predicates, TRUE/FALSE) are returned unchanged.
    /// </summary>
    protected static SqlExpr WrapAsTruthy(SqlExpr translated)
    {
        if (IsAlreadyBoolean(translated))
        {
            return translated;
        }

        // A bare flag column such as IS_ACTIVE becomes "IS_ACTIVE != 0", so 0 drops the row and
        // any other value keeps it.
        return Sql.Different(translated, Sql.LiteralExpr(0));
    }

    private static bool IsAlreadyBoolean(SqlExpr expr)
    {
        // Strips any depth of parentheses so that "((a > b))" is recognised as a comparison rather
        // than wrapped as "((a > b)) != 0".
        while (expr is SqlParenthesizedExpr paren)
        {
            expr = paren.GetExpr();
        }

        // Only the node kinds below count as boolean; any other shape, such as a column, a
        // function call or an arithmetic expression, gets wrapped even if it already yields a
        // boolean.
        return expr is SqlComparisonOperation
            or SqlBooleanOperation
            or SqlNot
            or SqlPredicate
            || (expr is SqlSingleNameExpr single
                && (single.Name.Text.Equals("TRUE", StringComparison.OrdinalIgnoreCase)
                    || single.Name.Text.Equals("FALSE", StringComparison.OrdinalIgnoreCase)));
    }
}
