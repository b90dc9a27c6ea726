/*
 * Rewrites receiver.STContains(argument) as ST_CONTAINS over TO_GEOMETRY of both operands, but
 * only when the injected classifier shows the receiver to be a GEOMETRY column. IsApplicable
 * parses operands from both the visited node and the original call and classifies the original
 * receiver. NewNode then rebuilds the call from the visited operands, marks the original call as
 * transformed and clears its name from the missing-object tracking.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Converts geometry.STContains to Snowflake geometry containment.
/// </summary>
[Export(
    "TSql->Snow",
    typeof(IExtensibleAstDelegate))]
public class TSqlGeometryStContainsReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Supplied through composition; it decides ownership, so STContains calls on receivers it
    /// cannot prove to be GEOMETRY are not taken by this replacer.
    /// </summary>
    private readonly ITSqlGeometryReceiverClassifier receiverClassifier;

    /// <inheritdoc />
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    /// <summary>
    /// Uses ownership inspection rather than accepting every STContains invocation.
    /// </summary>
    [ImportingConstructor]
    public TSqlGeometryStContainsReplacer(
        ITSqlGeometryReceiverClassifier receiverClassifier)
    {
        this.receiverClassifier = receiverClassifier;
    }

    /// <inheritdoc />
    protected override object[] GetSelectionKeys()
    {
        return ["STCONTAINS", "[STCONTAINS]"];
    }

    /// <inheritdoc />
    protected override bool IsApplicable(
        SqlFunctionExpr node,
        TSqlToSnowContext context)
    {
        var original = node;
        if (context.OriginalNode is SqlFunctionExpr originalFunction)
        {
            // Inspect the visited node, but read the receiver from the source syntax.
            original = originalFunction;
        }

        // Both forms must parse: the visited node is what NewNode rebuilds, while only the
        // original receiver is classified.
        return TryGetOperands(node, out _, out _)
            && TryGetOperands(original, out var originalReceiver, out _)
            && receiverClassifier.IsGeometry(originalReceiver, context);
    }

    /// <inheritdoc />
    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        if (!TryGetOperands(node, out var receiver, out var argument))
        {
            return node;
        }

        var result = TSqlGeographyScope.Call(
            "ST_CONTAINS",
            TSqlGeographyScope.Call("TO_GEOMETRY", receiver),
            TSqlGeographyScope.Call("TO_GEOMETRY", argument));
        if (ctx.OriginalNode is SqlFunctionExpr { } originalFunction)
        {
            originalFunction.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
            // The original call's name is removed from the missing-object tracking for the result,
            // because the method call has been replaced by known functions.
            TSqlMissingObjectNameRemover.RemoveCallFromMissingObjects(
                result,
                ctx,
                originalFunction.GetNodeName());
        }

        return result;
    }

    private static bool TryGetOperands(
        SqlFunctionExpr function,
        [NotNullWhen(true)] out SqlExpr? receiver,
        [NotNullWhen(true)] out SqlExpr? argument)
    {
        receiver = null;
        argument = null;
        var callee = function.Name as TSqlQualifiedNameExpr;
        // The callee must be a qualified name with a left part and exactly one argument;
        // x.STContains(@p) gives receiver x and argument @p, while a call with no receiver or two
        // arguments is rejected.
        if (callee?.Left is null
            || function.ArgumentList.Arguments.Count != 1)
        {
            return false;
        }

        argument = FunctionArgumentUtils
            .GetArgumentAt<SqlArgument>(function, 0)?.Expr;
        if (argument is null)
        {
            return false;
        }

        // Brackets are stripped and case is ignored, so [STContains] and STCONTAINS match alike.
        var calledName = callee.Right.GetName(NameFormat.BracketedOriginalCase);
        CommonUtils.RemoveBrackets(ref calledName);
        if (!calledName.Equals(
                "STCONTAINS",
                System.StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        receiver = callee.Left;
        return true;
    }
}
