using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

/// <summary>
/// Replaces functions that operate similarly in the source and target database, or, at least, there are not conversion issues with them.
/// </summary>
public abstract class FunctionExprEquivalentReplacer<TContext> : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TContext>
    where TContext : ToSnowContext
{
    /// <summary>
    /// Gets the functions equivalence mapping to be used within the replacer.
    /// Key is source function name and Value is target function name.
    /// </summary>
    protected abstract ImmutableDictionary<string, string> EquivalenceMapping { get; }

    protected override bool IsApplicable(SqlFunctionExpr node, TContext context)
    {
        // Lookup uses the raw function name, so matching follows the dictionary's key comparer;
        // names absent from the mapping are left to other replacers.
        return EquivalenceMapping.ContainsKey(node.GetFunctionName(NameFormat.SimpleQualified));

    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TContext ctx)
    {
        var targetFunction = EquivalenceMapping[node.GetFunctionName(NameFormat.SimpleQualified)];

        var callee = Sql.SingleNameExpr(targetFunction);
        // Composite functions keep their post-function parts; only the callee name changes and the
        // argument list is reused as is.
        SqlFunctionExpr result = node is SqlCompositeFunction compositeFunction
                                     ? Sql.CompositeFunction(callee, node.ArgumentList, compositeFunction.PostFunctions)
                                     : Sql.FunctionExpr(callee, node.ArgumentList);

        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.FunctionReplacedByEquivalent, position: CommentPos.Right, node.GetFunctionName(NameFormat.SimpleQualified), targetFunction);


        ((SqlFunctionExpr)ctx.OriginalNode).SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);

        return result;
    }
}
