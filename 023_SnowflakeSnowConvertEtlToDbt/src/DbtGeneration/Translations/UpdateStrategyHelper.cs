using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Helper class for Update Strategy related utilities.
/// </summary>
public static class UpdateStrategyHelper
{
    // Informatica update strategy constants
    public const string DataDrivenStrategyName = "Data driven";
    public const string DeleteOverridenStrategyName = "Delete";
    public const string InsertOverridenStrategyName = "Insert";
    public const string DeleteUpdateStrategyConstant = "DD_DELETE";
    public const string RejectUpdateStrategyConstant = "DD_REJECT";
    public const string UpdateUpdateStrategyConstant = "DD_UPDATE";
    public const string InsertUpdateStrategyConstant = "DD_INSERT";
    public const string UpdateOverridenStrategyName = "Update";
    public const string UpdateStrategyExpressionAttributeName = "Update Strategy Expression";

    /// <summary>
    /// Determine if the update strategy is overriden to data-driven
    /// </summary>
    public static bool IsDataDrivenStrategy(string strategyValue)
    {
        // Ordinal, case-insensitive match, so "DATA DRIVEN" also counts; null never matches.
        return DataDrivenStrategyName.Equals(strategyValue, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Determines whether the update strategy expression is a column/port reference
    /// that must be evaluated per row rather than statically extracted
    /// </summary>
    public static bool IsDynamicPortReference(
        InfPcInstanceElement precedingUpdateStrategyInstance,
        IPowrmartLookupService powrmartLookupService)
    {
        // Returns true when the expression is a bare port name that has to be evaluated per row.
        if (!powrmartLookupService.TryGetTransformationDefinition(
                precedingUpdateStrategyInstance,
                out var transformationDefinition,
                out _) || transformationDefinition == null)
        {
            // A missing definition is treated as dynamic so the per-row path is taken instead of
            // guessing a static strategy.
            return true; // conservative: unknown definition should still be treated as column ref
        }

        if (transformationDefinition.TableAttributes.FirstOrDefault(
                attr => UpdateStrategyExpressionAttributeName.Equals(
                    attr.Name.Value.AsString(),
                    StringComparison.OrdinalIgnoreCase))
            is not { } attribute)
        {
            // No expression attribute means nothing to evaluate per row.
            return false;
        }

        var expressionValue = attribute.Value.Value.AsString()?.Trim();
        if (string.IsNullOrEmpty(expressionValue))
        {
            return false; // Empty expression - static (will fall back to strategy flag)
        }

        // A numeric code such as 0 or 2 is a static value, not a port.
        if (int.TryParse(expressionValue, out _))
        {
            return false;
        }

        if (InsertUpdateStrategyConstant.Equals(expressionValue, StringComparison.OrdinalIgnoreCase) ||
            UpdateUpdateStrategyConstant.Equals(expressionValue, StringComparison.OrdinalIgnoreCase) ||
            DeleteUpdateStrategyConstant.Equals(expressionValue, StringComparison.OrdinalIgnoreCase) ||
            RejectUpdateStrategyConstant.Equals(expressionValue, StringComparison.OrdinalIgnoreCase) ||
            "NULL".Equals(expressionValue, StringComparison.OrdinalIgnoreCase))
        {
            return false; // Known statement constant - static
        }

        // Port identifiers start with a letter or underscore and continue with letters, digits, or underscores.  Anything else
        // - a multiline expression, a function call - is not treated as a port reference.
        if (char.IsLetter(expressionValue[0]) || expressionValue[0] == '_')
        {
            // For example "flag_col" is a port, while "IIF(a,DD_UPDATE,DD_DELETE)" starts with a
            // letter but fails here on the parenthesis.
            return expressionValue.All(c => char.IsLetterOrDigit(c) || c == '_');
        }

        return false;
    }

    /// <summary>
    /// Determines whether the upstream Update Strategy has a simple static DD_ constant
    /// (DD_INSERT, DD_UPDATE, or DD_DELETE) as its strategy expression.
    /// </summary>
    public static bool IsSimpleUpdateStrategy(
        InfPcInstanceElement precedingUpdateStrategyInstance,
        IPowrmartLookupService powrmartLookupService)
    {
        // Unlike IsDynamicPortReference, an unknown definition here yields false, and only a true
        // lookup with a null definition is left unchecked.
        if (!powrmartLookupService.TryGetTransformationDefinition(
                precedingUpdateStrategyInstance,
                out var transformationDefinition,
                out _))
        {
            return false;
        }

        if (transformationDefinition.TableAttributes.FirstOrDefault(
                attr => UpdateStrategyExpressionAttributeName.Equals(attr.Name.Value.AsString(), StringComparison.OrdinalIgnoreCase))
            is not { } attribute)
        {
            return false;
        }

        // Compared without trimming, so surrounding whitespace makes a constant not count as
        // simple; DD_REJECT is deliberately excluded.
        var expressionValue = attribute.Value.Value.AsString();
        return expressionValue.Equals(InsertUpdateStrategyConstant, StringComparison.OrdinalIgnoreCase)
               || expressionValue.Equals(UpdateUpdateStrategyConstant, StringComparison.OrdinalIgnoreCase)
               || expressionValue.Equals(DeleteUpdateStrategyConstant, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// True iff evaluating <paramref name="expression"/> against a typical input row
    /// would only ever yield Update. Used to gate the "Data driven + Update only" fast path:
    /// the expression must contain only <c>DD_UPDATE</c> and <c>DD_REJECT</c> terminals, and must contain
    /// at least one <c>DD_UPDATE</c>.
    /// </summary>
    public static bool OnlyYieldsUpdates(string expression)
    {
        try
        {
            var ops = UpdateStrategyExpressionAnalyzer.AnalyzeExpression(expression);
            // Reject bits are masked out, so Update|Reject passes, Reject alone yields zero and
            // fails, and Update|Insert fails.
            return (ops & ~UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Reject) == UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations.Update;
        }
        catch (Exception ex) when(ex is InvalidOperationException or NotSupportedException)
        {
            // Expression could not be analyzed.
            return false;
        }
    }

    /// <summary>
    /// Returns the SqlExpr for the DD_UPDATE constant
    /// </summary>
    public static SqlExpr GetUpdateBuiltinExpression()
        => GetExprForBuiltin(UpdateUpdateStrategyConstant);

    /// <summary>
    /// Returns the SqlExpr for the DD_INSERT constant
    /// </summary>
    public static SqlExpr GetInsertBuiltinExpression()
        => GetExprForBuiltin(InsertUpdateStrategyConstant);

    /// <summary>
    /// Returns the SqlExpr for the DD_DELETE constant
    /// </summary>
    public static SqlExpr GetDeleteBuiltinExpression()
        => GetExprForBuiltin(DeleteUpdateStrategyConstant);

    /// <summary>
    /// Returns the SqlExpr for the DD_REJECT constant
    /// </summary>
    public static SqlExpr GetRejectBuiltinExpression()
        => GetExprForBuiltin(RejectUpdateStrategyConstant);

    /// <summary>
    /// Throws when the translator has no mapping for the constant, so callers never get a null
    /// expression.
    /// </summary>
    private static SqlExpr GetExprForBuiltin(string strategy)
    {
        if (InformaticaExpressionTranslator.TryToTranslateBuiltinConstant(strategy, out var expr))
        {
            return expr;
        }

        throw new InvalidOperationException("Builtin constant not supported.");
    }
}
