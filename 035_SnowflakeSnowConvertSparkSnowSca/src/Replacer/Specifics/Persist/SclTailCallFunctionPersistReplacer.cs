/*
 * Replaces a persist call on a Spark Dataset or DataFrame with a Snowpark cacheResult() call.
 * ShouldTransform resolves the call against its enclosing simple expression and matches the full
 * signature. Transform then swaps the callee name and argument lists on a copy of the original
 * node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Persist;

/// <summary>
/// Scala replacer for a <see cref="SclTailCallFunction" />
/// that validate a class has instance of org.apache.spark.sql.Dataset[T].persist and
/// org.apache.spark.sql.DataFrame.persist
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclTailCallFunctionPersistReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
{
    /// <summary>
    /// Both the no-argument and the StorageLevel overloads are listed for each receiver type, so
    /// matching is exact on signature.
    /// </summary>
    private readonly HashSet<string> PersistFullNames = new
    (){
        "org.apache.spark.sql.Dataset[T].persist()",
        "org.apache.spark.sql.Dataset[T].persist(org.apache.spark.storage.StorageLevel)",
        "org.apache.spark.sql.DataFrame.persist()",
        "org.apache.spark.sql.DataFrame.persist(org.apache.spark.storage.StorageLevel)"
    };

    public override int Priority => 15;

    protected override bool ShouldTransform(SclTailCallFunction node, PySclReplacerContext context)
    {
        // The nearest parent is taken as the receiver expression the call is resolved against.
        var simpleExprBase = context.Parents!.FirstOrDefault() as SclSimpleExprBase;

        ISclSymbol symbol = context.SclSymbolResolver.GetSymbolWithParent(node, simpleExprBase!);

        if (symbol is null)
        {
            return false;
        }

        return PersistFullNames.Contains(symbol.FullName);
    }

    protected override bool Transform(SclTailCallFunction node, PySclReplacerContext context, SclTailCallFunction originalNode, out SclTailCallFunction result)
    {
        var cacheIdentifier = Scl.Path1Id((SclIdent)"cacheResult");

        IList<SclArgumentExprs> emptyArguments = GenerateEmptyArguments();

        // Built from originalNode, with all argument lists replaced by a single empty one. So
        // persist(StorageLevel.MEMORY_ONLY) becomes cacheResult() and the storage level is
        // dropped.
        result = originalNode.Copy(id: cacheIdentifier, arguments: emptyArguments.ToList());
        return true;
    }

    private IList<SclArgumentExprs> GenerateEmptyArguments() =>
        new List<SclArgumentExprs>
        {
            Scl.ParArgumentExprs()
        };
}
