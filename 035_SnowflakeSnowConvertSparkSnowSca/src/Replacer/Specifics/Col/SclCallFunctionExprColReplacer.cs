using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Utils;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Col;

/// <summary>
/// Replacer to handle function calls to the `F.col` method and convert them to Snowpark `CiCall` `callFunction` calls
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclCallFunctionExprColReplacer : SclReplacer<SclCallFunctionExpr, SclCallFunctionExpr>
{
    /// <summary>
    /// The resolved symbol's full name must equal this signature exactly, so an overload of `col`
    /// with other parameter types is never rewritten.
    /// </summary>
    private const string ColFullName = "org.apache.spark.sql.functions.col(scala.String)";

    /// <summary>
    /// Sets this replacer's ordering relative to other replacers registered for the same node type.
    /// </summary>
    public override int Priority => 16;

    /// <summary>
    /// The `F.col` symbol is very dynamic and can change in the source code, so it is too unreliable to verify just the actual identifier.<br/>
    /// Therefore, we verify two things:<br/>
    /// 1. That the symbol being referenced in the source code ends up being of type `org.apache.spark.sql.functions.col(scala.String)`<br/>
    /// 2. That the main dataframe has been aliased in the reference code. This is to avoid shadowing the actual dataframes in the UPDATE scenario which causes recursion.
    /// </summary>
    protected override bool ShouldTransform(SclCallFunctionExpr node, PySclReplacerContext context)
    {
        // Step 1: Resolve the method being invoked in the source code
        var symbol = context.SclSymbolResolver.GetSymbol(node);

        // An unresolved symbol means the call cannot be proven to be `col`, so the node is left
        // untouched.
        if (symbol is null)
        {
            return false;
        }

        if (!string.Equals(ColFullName, symbol.FullName))
        {
            return false;
        }

        // Step 2: Search for the column name in the already aliased dataframes
        var columnName = SclArgsResolver.GetArgLiteral(node.CallFunction, 0);
        // Even a genuine `col` call is only rewritten when the column name appears in an aliased
        // dataframe.
        return SclColReplacerUtils.HasAliasedDataFrame(context, columnName);
    }

    /// <summary>
    /// Transforms the `F.col` method call to the Snowpark `callFunction` style.<br/>
    /// For example:
    /// <code>
    /// your_df.select(F.col("source_column"), F.col("source_column2"))
    /// // Would be transformed to:
    /// your_df.select(safe_col("source_column"), safe_col("source_column2"))
    /// </code>
    /// </summary>
    /// <returns>
    /// - True to indicate the AST Node modification was successful.
    /// - False when the modification couldn't be performed
    /// </returns>
    protected override bool Transform(SclCallFunctionExpr node,
        PySclReplacerContext context,
        SclCallFunctionExpr originalNode,
        out SclCallFunctionExpr result)
    {
        // The column name is read again here because `Transform` receives no state from
        // `ShouldTransform`.
        var columnName = SclArgsResolver.GetArgLiteral(node.CallFunction, 0);
        // The nearest enclosing tail call, if any, is the call whose argument list contains this
        // `col` expression.
        var tailCallFunctionNode = context.Parents.OfType<SclTailCallFunction>().FirstOrDefault();

        // Only arguments of a `select` get the alias node; other calls take the plain replacement.
        var addAliasNode = ShouldAddAliasNode(context, tailCallFunctionNode);

        var newCallFunctionExpr = SclColReplacerUtils.CreateCallFunctionExpr(context, columnName, addAliasNode);

        result = newCallFunctionExpr;

        return true;
    }

    /// <summary>
    /// Indicates if the node being currently transformed should include an aliasComp comp node to make sure the transformation results in valid syntax
    /// </summary>
    private static bool ShouldAddAliasNode(IPySclContext context, SclTailCallFunction node)
    {
        // A `col` call that is not inside any tail call cannot be a `select` argument, so no alias
        // is needed.
        if (node == null)
        {
            return false;
        }

        // To know if we are in a select statement, we check if the resolved symbol is the select method symbol
        var parent = context.Parents.OfType<SclSimpleExpr>().FirstOrDefault();
        var symbol = context.SclSymbolResolver.GetSymbolWithParent(node, parent);
        // A null symbol yields a null name, which is not in the set, so unresolved calls get no
        // alias.
        return SelectFullNames.Contains(symbol?.FullName);
    }

    /// <summary>
    /// Both the untyped `DataFrame` and the generic `Dataset[T]` overloads of `select` count as
    /// select calls.
    /// </summary>
    private static readonly ImmutableHashSet<string> SelectFullNames = ImmutableHashSet.Create(
        "org.apache.spark.sql.DataFrame.select(_Seq*[org.apache.spark.sql.Column])",
        "org.apache.spark.sql.Dataset[T].select(_Seq*[org.apache.spark.sql.Column])"
    );
}
