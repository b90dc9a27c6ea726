/*
 * Handles T-SQL function calls that are neither target-language nodes nor built-ins known to the
 * symbol resolver. Applicability also records in a local context whether the callee name matches
 * the dynamic SQL placeholder pattern inside a procedural block. Such calls are returned
 * unchanged. All other calls are checked for missing dependencies and then replaced by the default
 * transformation helper.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlUntranslatedFunctionCallReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, Compound, ToSnowContext, TSqlUntranslatedFunctionCallReplacer.LocalContext>
{
    private readonly MissingDependenciesHelper missingDependenciesHelper;
    private readonly DefaultTransformationHelper defaultTransformationHelper;

    [ImportingConstructor]
    public TSqlUntranslatedFunctionCallReplacer(
        MissingDependenciesHelper missingDependenciesHelper,
        DefaultTransformationHelper defaultTransformationHelper)
    {
        this.missingDependenciesHelper = missingDependenciesHelper;
        this.defaultTransformationHelper = defaultTransformationHelper;
    }

    public override PriorityLevel SCPriority
    {
        get { return PriorityLevel.Default - 100; }
    }

    public override bool AutoPreserveComments(LocalContext localCtx)
    {
        return false;
    }

    protected override bool IsApplicable(SqlFunctionExpr node, ToSnowContext context, out LocalContext localCtx)
    {
        // The out value must be set on every path; rejected calls keep the default, with the flag
        // false.
        localCtx = new LocalContext();

        // SfCompound nodes are already converted to the target language, and built-in calls are left alone.
        if (node is ISfCompound || IsBuiltInCall(node, context))
        {
            return false;
        }

        localCtx = new LocalContext(IsRuntimeSuppliedCallee(node, context));
        return true;
    }

    /// <summary>
    /// Whether the symbol resolver knows the called function as a built-in element.
    /// </summary>
    private static bool IsBuiltInCall(SqlFunctionExpr node, ToSnowContext context)
    {
        var resolver = context.SymbolResolver;
        if (resolver is null)
        {
            // Without a resolver a call is never treated as built-in, so it is still replaced.
            return false;
        }

        // The pre-conversion call's name is preferred when the original node is a function call,
        // so lookup uses the source name.
        var name = (context.OriginalNode as SqlFunctionExpr ?? node).GetName();

        var symbol = resolver.GetSymbol<IFunctionSymbol>(name);

        return symbol?.IsBuiltInElement is true;
    }

    private static bool IsRuntimeSuppliedCallee(SqlFunctionExpr node, ToSnowContext context)
    {
        // Outside procedural blocks a placeholder-like name gets no special handling.
        if (!context.IsEmbeddedInProceduralBlock)
        {
            return false;
        }

        var functionName = (context.OriginalNode as SqlFunctionExpr ?? node).GetName()?.GetName(NameFormat.Original);

        // A null or empty name never counts as runtime-supplied.
        return !string.IsNullOrEmpty(functionName) && ProcedureConstants.DynamicSqlPlaceholderPattern.IsMatch(functionName);
    }

    protected override Compound NewNode(SqlFunctionExpr node, ToSnowContext ctx, ref LocalContext localCtx)
    {
        if (localCtx.IsRuntimeSuppliedCallee)
        {
            return node;
        }

        // Dependencies are checked before the default helper replaces the node.
        missingDependenciesHelper.CheckForMissingDependencies(node, ctx);
        return defaultTransformationHelper.ReplaceNode(node, ctx);
    }

    /// <summary>
    /// Carries the placeholder flag from IsApplicable to NewNode.
    /// </summary>
    public readonly record struct LocalContext(bool IsRuntimeSuppliedCallee);
}
