using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System;
using System.Linq;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Utils
{
    /// <summary>
    /// Helpers for column names written as "alias.column", where the alias names a dataframe
    /// recorded in the context.
    /// </summary>
    public static class SclColReplacerUtils
    {
        /// <summary>
        /// Checks if the column name given is an alias that references a dataframe
        /// </summary>
        /// <param name="columnName">The name of the column to be replaced</param>
        /// <returns>True if has an alias to a dataFrame</returns>
        public static bool HasAliasedDataFrame(IPySclReplacerContext context, string columnName)
        {
            if (string.IsNullOrEmpty(columnName)) return false;
            // Only the part before the first dot is looked up; a name without a dot is checked
            // whole.
            var aliasValue = columnName.Split('.').First();
            return context.AliasInfo.ContainsKey(aliasValue);
        }

        /// <summary>
        /// Method to create a CallFunctionExpression with the format DFRef("ColName")
        /// </summary>
        /// <param name="columnName">Column's name to use as argument</param>
        /// <returns>CallFunctionExpr</returns>
        public static SclCallFunctionExpr CreateCallFunctionExpr(IPySclReplacerContext context, string columnName, bool shouldAddAliasNode)
        {
            var columnNameSplit = columnName?.Split('.');
            // Exactly one dot is required: "df.a" is accepted, while "a" or "df.a.b" return null.
            if (columnNameSplit == null || columnNameSplit.Length != 2) return null;
            var aliasValue = columnNameSplit.First();
            // Returns null when the alias is unknown, so callers must handle a null result.
            if (!context.AliasInfo.TryGetValue(aliasValue, out var dataFrameReference)) return null;
            var argValue = columnNameSplit.Last();
            // The same argument list is reused for the alias call, so "df.a" becomes
            // df("a").alias("a").
            var argumentExprs = SclReplacerUtils.SclParArgumentExprs(SclReplacerUtils.CreateExprWithLiteral(argValue));
            var functionCall = SclReplacerUtils.CreateTailCallFunction(dataFrameReference, argumentExprs);
            if (!shouldAddAliasNode) return SclEmit.Instance.CallFunctionExpr(functionCall);
            var secondParLitExpr = SclReplacerUtils.CreateTailCallFunction("alias", argumentExprs, true);
            return SclEmit.Instance.CallFunctionExpr(functionCall, new SclTailExpr[] { secondParLitExpr });
        }
    }
}
