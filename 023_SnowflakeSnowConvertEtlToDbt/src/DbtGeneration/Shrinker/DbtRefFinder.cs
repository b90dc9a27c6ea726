using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// Discovers <c>{{ ref('model_name') }}</c> references inside a DBT translation-result tree.
/// </summary>
public static class DbtRefFinder
{
    private const string RefFunctionName = "ref";

    /// <summary>
    /// Enumerates every <c>{{ ref('model_name') }}</c> reference found in the DBT translation-result tree.
    /// Yields one entry per ref occurrence so multiple call sites of the same input are reported separately.
    /// </summary>
    public static IEnumerable<DbtRefLocation> FindAll(ICompound root)
    {
        ArgumentNullException.ThrowIfNull(root);
        // The iterator is split out so the null check throws at the call, not on first
        // enumeration.
        return FindAllIterator(root);
    }

    private static IEnumerable<DbtRefLocation> FindAllIterator(ICompound root)
    {
        // The root itself is skipped, so a ref that is the root node is never reported.
        foreach (var node in root.DescendentCompounds(includeSelf: false))
        {
            if (node is SqlTableFunctionFactor factor
                && TryExtractRefModelName(factor, out var modelName))
            {
                yield return new DbtRefLocation(factor, modelName);
            }
        }
    }

    // Recognizes the parse shape produced by DbtSqlQueryParser/DbtMacroParser for
    // {{ ref('model_name') }}: a SqlTableFunctionFactor whose TableArguments holds a single
    // SqlFunctionExpr named "ref" with one literal string argument (single or double quoted).
    private static bool TryExtractRefModelName(SqlTableFunctionFactor factor, out string modelName)
    {
        modelName = null!;

        var arguments = factor.TableArguments;
        if (arguments == null)
        {
            return false;
        }

        // Only the first table argument is checked; extra arguments after it are ignored.
        if (arguments.Expr?.FirstOrDefault() is not SqlFunctionExpr functionExpr)
        {
            return false;
        }

        if (functionExpr.Name is not SqlSingleNameExpr singleName
            || !string.Equals(singleName.Name?.Text, RefFunctionName, StringComparison.Ordinal))
        {
            return false;
        }

        // Only the first call argument is read, so a two-argument ref is reported under its first
        // literal.
        if (functionExpr.ArgumentList?.Arguments?.FirstOrDefault() is not { } argumentSegment)
        {
            return false;
        }

        if (FunctionArgumentUtils.GetExpression(argumentSegment) is not SqlLiteralExpr literalExpr)
        {
            return false;
        }

        var literalText = literalExpr.Literal?.Text;
        if (literalText is null)
        {
            return false;
        }

        modelName = LiteralEmitterUtils.RemoveQuotes(literalText);

        // A literal that becomes empty after quote removal, such as an empty quoted string, is not
        // reported as a reference.
        return !string.IsNullOrEmpty(modelName);
    }
}
