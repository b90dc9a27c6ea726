/*
 * Helpers for rewriting Scala `contains` calls. One helper replaces the expressions inside the
 * call's first parenthesized argument list with a given pair. The other returns that list's first
 * expression and wraps it as `col(expr)` when the symbol resolver does not type it as
 * org.apache.spark.sql.Column. Both helpers read only `containsNode.Arguments.First` and expect it
 * to be an SclParArgumentExprs.
 */
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.AST;

#pragma warning disable CS8765
#pragma warning disable CS8600
#pragma warning disable CS8602
namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;

public static class SclContainsReplacerUtils
{
    public const string ContainsFullName = "org.apache.spark.sql.Column.contains(scala.Any)";
    public const string SnowparkContainsFullName = "com.snowflake.snowpark.functions.contains";
    public const string ColumnTypeFullname = "org.apache.spark.sql.Column";

    /// <summary>
    /// Keeps the call's first argument-list node and copies it with exactly two expressions. For
    /// example, `(x)` becomes `(firstArgument, secondArgument)`, and any other expressions it held
    /// are dropped.
    /// </summary>
    public static SclParArgumentExprs GenerateNewContainsArgument(
        SclTailCallFunction containsNode,
        SclExpr firstArgument,
        SclExpr secondArgument)
    {
        var newContainsParExprs = containsNode.Arguments.First as SclParArgumentExprs;
        var newSclExprs = new List<SclExpr> { firstArgument, secondArgument };
        var newExprs = newContainsParExprs!.Exprs!.Value.Copy(newSclExprs);
        return newContainsParExprs.Copy(newExprs);
    }

    /// <summary>
    /// For `c.contains("abc")`, "abc" resolves to a non-Column type, so the result is `col("abc")`;
    /// an argument already typed as Column is returned unchanged.
    /// </summary>
    public static SclExpr GetContainsCurrentArgumentAsColumnType(SclTailCallFunction containsNode,
        IPySclReplacerContext context)
    {
        var newContainsParExprs = containsNode.Arguments.First as SclParArgumentExprs;
        var containsCurrentArgument = newContainsParExprs.Exprs.Value.Exprs.First;
        // Compares the full type name of the resolved type, so a subtype of Column with a
        // different name is still wrapped.
        if (!context.SclSymbolResolver.ResolveType(containsCurrentArgument)!.FullName.Equals(ColumnTypeFullname))
        {
            return AddCol(containsCurrentArgument);
        }

        return newContainsParExprs.Exprs.Value.Exprs.First;
    }

    private static readonly SclEmit Scl = SclEmit.Instance;

    /// <summary>
    /// Builds the call `col(arg)`: a bare `col` identifier, no dot, no type arguments, and one
    /// parenthesized argument list.
    /// </summary>
    private static SclExpr AddCol(SclExpr containsCurrentArgument)
    {
        var functionPath = Scl.Path1Id((SclIdent)"col");
        var exprs = Scl.Exprs(new List<SclExpr> { containsCurrentArgument });
        var exprsId = Scl.ParArgumentExprs(exprs);

        var tailCallFunction = Scl.TailCallFunction(
            id: functionPath,
            dot: false,
            newLines: null,
            typeArgs: null,
            arguments: new List<SclArgumentExprs>
            {
                exprsId
            }
        );

        // The call node is turned into a call expression and then into an SclExpr so it can stand
        // wherever the original argument stood.
        return SclReplacerUtils.ToExpr(Scl.CallFunctionExpr(tailCallFunction));
    }
}
#pragma warning restore CS8765
#pragma warning restore CS8600
#pragma warning restore CS8602
