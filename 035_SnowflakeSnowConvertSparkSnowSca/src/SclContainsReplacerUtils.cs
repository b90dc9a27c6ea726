/*
 * Helpers for rewriting a Spark Column.contains call in the Scala tree.
 * GetContainsCurrentArgumentAsColumnType reads the first expression of the call's first argument
 * list. When the symbol resolver does not type that expression as org.apache.spark.sql.Column, it
 * wraps it in a col(...) call built by AddCol. GenerateNewContainsArgument builds a replacement
 * argument list from the call's original list, holding exactly two expressions. The constants hold
 * the fully qualified names of the Spark method, the Snowpark function and the Column type.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow
{
    /// <summary>
    /// Utils used throughout the scala tree
    /// </summary>
    public static class SclContainsReplacerUtils
    {
        public const string ContainsFullName = "org.apache.spark.sql.Column.contains(scala.Any)";
        public const string SnowparkContainsFullName =
            "com.snowflake.snowpark.functions.contains";
        public const string ColumnTypeFullname = "org.apache.spark.sql.Column";
        
        private static readonly SclEmit Scl = SclEmit.Instance;

        /// <summary>
        /// Generates a new Contains argument, used after transformation.
        /// </summary>
        public static SclParArgumentExprs GenerateNewContainsArgument(SclTailCallFunction containsNode,
            SclExpr firstArgument,
            SclExpr secondArgument)
        {
            // Only the first argument list is read; the as cast gives null when that list is not a
            // parenthesized SclParArgumentExprs.
            var parameterArgumentExpressions = containsNode.Arguments.First as SclParArgumentExprs;
            var expressionsList = new List<SclExpr>()
            {
                firstArgument,
                secondArgument
            };
            // The two given expressions, in this order, take the place of the original list's
            // expressions, however many there were.
            var expresions =
                parameterArgumentExpressions.Exprs.Value.Copy(expressionsList);
            var newContainsArgument =
                parameterArgumentExpressions.Copy(
                    (Option<SclExprs>)expresions);
            return newContainsArgument;
        }

        /// <summary>
        /// Returns the contains expression as a type of "Column".
        /// </summary>
        public static SclExpr GetContainsCurrentArgumentAsColumnType(SclTailCallFunction containsNode,
            IPySclReplacerContext context)
        {
            var parameterArgumentExpressions = containsNode.Arguments.First as SclParArgumentExprs;
            var containsCurrentArgument = parameterArgumentExpressions.Exprs.Value.Exprs.First;
            // Types are compared by exact full name, so any other resolved type is wrapped. For
            // example, an argument resolved as scala.String comes back as col(arg).
            if (!context.SclSymbolResolver.ResolveType(containsCurrentArgument).FullName
                    .Equals(ColumnTypeFullname))
            {
                return AddCol(containsCurrentArgument);
            }

            // The argument already resolves to Column and is returned unchanged; this is the same
            // node read above.
            return parameterArgumentExpressions.Exprs.Value.Exprs.First;
        }

        private static SclExpr AddCol(SclExpr containsCurrentArgument)
        {
            var colFunctionPath = Scl.Path1Id("col");
            var expressionsList = new List<SclExpr>()
            {
                containsCurrentArgument
            };
            var argumentExprs = Scl.Exprs(expressionsList);
            var parameterArgumentExpressions = Scl.ParArgumentExprs(argumentExprs);
            
            var argumentExprsList = new List<SclArgumentExprs>()
            {
                parameterArgumentExpressions
            };
            // Builds the call col(arg), with one parenthesized argument list holding the original
            // expression as its only element.
            var tailCallFunction = Scl.TailCallFunction(
                colFunctionPath,
                false,
                null,
                null,
                argumentExprsList);
            return Scl.CallFunctionExpr(tailCallFunction).ToExpr();
        }
    }
}
