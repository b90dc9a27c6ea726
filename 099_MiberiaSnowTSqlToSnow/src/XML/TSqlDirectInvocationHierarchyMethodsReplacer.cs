/*
 * Rewrites method calls on hierarchy values into plain expressions. A level query on a literal
 * path becomes an integer constant, and a method mapped to an empty name collapses to its
 * receiver. Every other method becomes a function call whose first argument is the receiver.
 * Mapped names ending in _UDF go through the context's UDF manager instead of being emitted
 * directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using PriorityLevel = Miberia.Snow.Common.PriorityLevel;

namespace Miberia.Snow.TSqlToSnow.XML;

// hierarchyid methods. GetLevel over a literal path is folded to a constant; the other translated methods are
// rewritten to Snowflake functions or to UDF invocations.
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow",typeof(IExtensibleAstDelegate))]
public class TSqlDirectInvocationHierarchyMethodsReplacer : TSqlSingleReplaceAstDelegate<SqlDirectInvocation, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.HRG;

    protected override bool IsApplicable(SqlDirectInvocation node, TSqlToSnowContext context)
    {
        return TSqlHierarchyMethods.ReceiverIsHierarchyValue(node.ValueExpressionPrimary, context) &&
               TSqlHierarchyMethods.IsTranslated(node);
    }

    protected override SqlExpr NewNode(SqlDirectInvocation node, TSqlToSnowContext ctx)
    {
        var method = node.MethodName.GetName();

        if (method.Equals("GetLevel", StringComparison.OrdinalIgnoreCase)
            && TryGetLiteralLevel(node.ValueExpressionPrimary, out var level))
        {
            return Sql.LiteralExpr(Sql.Literal(level));
        }

        var arguments = new List<SqlArgumentBase>();
        // A method absent from the translation table keeps its own name; a null or empty mapping
        // drops the call and leaves only the receiver.
        var expectedMethod = TSqlHierarchyMethods.TranslatedMethods.GetValueOrDefault(method, method);
        if (string.IsNullOrEmpty(expectedMethod))
            return node.ValueExpressionPrimary;

        // The receiver goes first and the original arguments follow in order, so x.M(a) becomes
        // N(x, a), where N is the mapped name.
        arguments.Add(Sql.Argument(node.ValueExpressionPrimary));
        if (node.ArgumentList.HasValue && node.ArgumentList.Value.Arguments.Count > 0)
            arguments.AddRange(node.ArgumentList.Value.Arguments);

        var argumentList = Sequence.Create<SqlArgumentBase, SqlComma>(arguments, null, false);
        var finalArgumentList = SqlEmit.Instance.ArgumentList(argumentList);

        // Hierarchy helpers that don't need a UDF
        if (!expectedMethod.EndsWith("_UDF"))
        {
            return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(expectedMethod)), finalArgumentList);
        }

        // Hierarchy helpers that need a UDF
        var udfProcessingResult = ctx.UdfManager?.GetUdfInvocation(expectedMethod, finalArgumentList, ctx);

        return udfProcessingResult;
    }

    private bool TryGetLiteralLevel(SqlExpr valueExpr, out int level)
    {
        // Level is set to 0 first so the out value is assigned even when the receiver is not a
        // path literal.
        level = 0;
        if (!TSqlHierarchyMethods.TryGetPathLiteral(valueExpr, out var path))
            return false;

        // Counts the non-empty path segments: '/1/2/' gives 2 and the root '/' gives 0.
        level = path.Split('/', StringSplitOptions.RemoveEmptyEntries).Length;
        return true;
    }
}
