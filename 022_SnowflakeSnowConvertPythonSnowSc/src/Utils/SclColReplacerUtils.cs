/*
 * Resolves alias-qualified column names such as "a.id" against the context's AliasInfo map, which
 * pairs an alias with a DataFrame name.
 */
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Utils;

public static class SclColReplacerUtils
{
    public static bool HasAliasedDataFrame(IPySclReplacerContext context, string columnName)
    {
        if (string.IsNullOrEmpty(columnName))
        {
            return false;
        }

        // Only the text before the first dot is checked, so "a.id" and "a.x.y" both test the key
        // "a", and a name without a dot tests the whole name.
        var beforeDot = columnName.Split('.')[0];
        return context.AliasInfo.ContainsKey(beforeDot);
    }

    public static SclCallFunctionExpr? CreateCallFunctionExpr(
        IPySclReplacerContext context,
        string columnName,
        bool shouldAddAliasNode
    )
    {
        var columnParts = columnName?.Split('.');
        // Exactly one dot is required: null, "id" and "a.b.c" all yield null, as does an alias
        // that is not in AliasInfo.
        if (columnParts == null || columnParts.Length != 2)
        {
            return null;
        }

        var aliasName = columnParts.First();
        var found = context.AliasInfo.TryGetValue(aliasName, out string? dataFrameName);
        if (!found)
        {
            return null;
        }

        var columnNameWithoutAlias = columnParts.Last();
        var colExpr = SclReplacerUtils.CreateExprWithLiteral(columnNameWithoutAlias);
        var parameters = SclReplacerUtils.SclParArgumentExprs(colExpr);
        var tailCallFunction = SclReplacerUtils.CreateTailCallFunction(
            dataFrameName,
            parameters,
            false
        );
        // With AliasInfo {a: df1}, "a.id" becomes df1("id"). When shouldAddAliasNode is set it
        // becomes df1("id").alias("id"), and the alias call reuses the same parameter node.
        if (!shouldAddAliasNode)
        {
            return SclEmit.Instance.CallFunctionExpr(tailCallFunction);
        }

        var aliasTailCallFunction = SclReplacerUtils.CreateTailCallFunction(
            "alias",
            parameters,
            true
        );
        return SclEmit.Instance.CallFunctionExpr(
            tailCallFunction,
            new SclTailExpr[] { aliasTailCallFunction }
        );
    }
}
