/*
 * Rewrites a method call on a geography value into a Snowflake function call. The receiver becomes
 * the first argument and the method's own arguments follow it. A call is taken only when its
 * normalized name is in MethodMap with the same argument count and the receiver is a geography
 * value. IsMappedInstanceMethod is also used by the pending-translation replacer to exclude these
 * calls.
 */
namespace Miberia.Snow.TSqlToSnow;

using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using static Miberia.Snow.TSqlToSnow.TSqlGeographyScope;

/// <summary>
/// Replaces SQL Server geography/geometry instance methods with their direct Snowflake equivalents.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlGeographyInstanceMethodsReplacer : TSqlSingleReplaceAstDelegate<SqlDirectInvocation, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Keys are matched ignoring case. ExtraArgumentCount is the number of arguments after the
    /// receiver, for example one for p.STDistance(q) and none for p.Lat.
    /// </summary>
    private static readonly Dictionary<string, (string TargetFunction, int ExtraArgumentCount)> MethodMap = new(System.StringComparer.OrdinalIgnoreCase)
    {
        ["STDISTANCE"] = ("ST_DISTANCE", 1),
        ["STASTEXT"] = ("ST_ASWKT", 0),
        ["STCONTAINS"] = ("ST_CONTAINS", 1),
        ["STINTERSECTS"] = ("ST_INTERSECTS", 1),
        ["LAT"] = ("ST_Y", 0),
        ["LONG"] = ("ST_X", 0),
        ["STSRID"] = ("ST_SRID", 0),
    };

    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    internal static bool IsMappedInstanceMethod(SqlDirectInvocation node)
    {
        var methodName = TSqlGeographyScope.GetNormalizedMethodName(node);

        // A known name with the wrong count is not mapped. For example, Lat called with one
        // argument falls to the pending-translation replacer.
        return MethodMap.TryGetValue(methodName, out var mask) && ExtraArgumentCount(node) == mask.ExtraArgumentCount;
    }

    protected override bool IsApplicable(SqlDirectInvocation node, TSqlToSnowContext context) =>
        IsMappedInstanceMethod(node) &&
        TSqlGeographyScope.IsGeographyReceiver(node, context);

    protected override SqlExpr NewNode(SqlDirectInvocation node, TSqlToSnowContext ctx)
    {
        var methodName = TSqlGeographyScope.GetNormalizedMethodName(node);
        // IsApplicable has already checked the name, so this return only guards the lookup.
        if (!MethodMap.TryGetValue(methodName, out var mapping))
        {
            return node;
        }

        // The receiver goes first. For example, p.STDistance(q) becomes ST_DISTANCE(p, q).
        var arguments = new List<SqlExpr> { node.ValueExpressionPrimary };
        if (node.ArgumentList.HasValue)
        {
            foreach (var argument in node.ArgumentList.Value.Arguments)
            {
                // Entries that are not SqlArgument are skipped, so they are left out of the new
                // call.
                if (argument is SqlArgument sqlArgument)
                {
                    arguments.Add(sqlArgument.Expr);
                }
            }
        }

        return TSqlGeographyScope.Call(mapping.TargetFunction, arguments);
    }

    /// <summary>
    /// A call with no argument list counts as zero arguments.
    /// </summary>
    private static int ExtraArgumentCount(SqlDirectInvocation node) =>
        node.ArgumentList.HasValue ? node.ArgumentList.Value.Arguments.Count : 0;
}
