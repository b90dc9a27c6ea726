/*
 * Replaces a TSQL DIFFERENCE call with a call to the DIFFERENCE_UDF user-defined function,
 * obtained from UdfManager. The call's argument list is passed through unchanged. The rewrite
 * depends on a source function that a decoration links to the node through the context's locator
 * token.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDifferenceFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    private const string DifferenceUdf = "DIFFERENCE_UDF";
    private readonly UdfManager udfManager;

    [ImportingConstructor]
    public TSqlDifferenceFunctionReplacer(UdfManager udfManager)
    {
        this.udfManager = udfManager;
    }

    public override PriorityLevel SCPriority { get { return PriorityLevel.Lowest; } }

    protected override object SelectionKey { get { return "DIFFERENCE"; } }

    /// <summary>
    /// Declines the call when there is no locator token or no decorated source, and when the source
    /// has an explicit collation or does not take exactly two arguments. The node must also have as
    /// many arguments as the source, each of them a plain SqlArgument.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        return ctx.LocatorToken is { } locatorToken
            && TSqlDecorations.TryGetDifferenceFunctionSource(
                node,
                ctx.ItemInstance,
                locatorToken,
                out var source)
            && source is not null
            && !TSqlDecorations.DifferenceHasExplicitCollation(source, ctx.ItemInstance)
            && source.ArgumentList.Arguments.Count == 2
            && node.ArgumentList.Arguments.Count == source.ArgumentList.Arguments.Count
            && !node.ArgumentList.Arguments.Any(argument => argument is not SqlArgument);
    }

    /// <summary>
    /// The node's own argument list is handed to UdfManager, which builds the invocation that
    /// replaces the call.
    /// </summary>
    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        return udfManager.GetUdfInvocation(
            DifferenceUdf,
            node.ArgumentList,
            ctx,
            false);
    }
}
