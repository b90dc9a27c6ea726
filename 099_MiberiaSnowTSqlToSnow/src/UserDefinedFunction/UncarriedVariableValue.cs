using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

/// <summary>
/// A variable value dropped from a converted branch, recorded so that it can be reported once it is known
/// whether the variable is read later.
/// </summary>
public class UncarriedVariableValue
{
    /// <summary>The converted node the Ewi is attached to.</summary>
    public required ICompound Converted { get; init; }
    /// <summary>The source node of the Ewi.</summary>
    public required SqlBaseIf Node { get; init; }
    /// <summary>The variable whose value is dropped.</summary>
    public required string Variable { get; init; }
    /// <summary>The CTE the value belongs to.</summary>
    public required string CteName { get; init; }
}

/// <summary>Records a dropped assignment's value, and reports the Ewi for the ones a later read observes.</summary>
public static class UncarriedVariableValueReporter
{
    /// <summary>
    /// Values are only collected here; the issue is decided later, once all reads of each CTE
    /// column are known.
    /// </summary>
    public static void Record(TSqlFunctionToSqlContext ctx, ICompound converted, SqlBaseIf node,
        string variable, string cteName) => ctx.UncarriedVariableValues.Add(new UncarriedVariableValue
        {
            Converted = converted,
            Node = node,
            Variable = variable,
            CteName = cteName
        });

    /// <summary>
    /// Reports, on the converted node, the Ewi of every recorded value that is read, and clears both
    /// collections.
    /// </summary>
    public static void ReportObservableValues(TSqlFunctionToSqlContext ctx)
    {
        // Each recorded value is reported at most once, and only if a later read of it is found.
        foreach (var dropped in ctx.UncarriedVariableValues)
        {
            if (IsRead(ctx, dropped))
                ctx.EwiManager.AddEwiDecoration(dropped.Converted, dropped.Node, ctx,
                    IssueName.UNCARRIED_BRANCH_VARIABLE, CommentPos.Right, dropped.Variable);
        }

        // Both collections are cleared after reporting, so a later call starts empty and reports
        // nothing twice.
        ctx.UncarriedVariableValues.Clear();
        ctx.CteColumnReads.Clear();
    }

    private static bool IsRead(TSqlFunctionToSqlContext ctx, UncarriedVariableValue dropped)
    {
        // A value counts as read when its CTE column is read, or when the variable's object maps
        // to the same CTE name, ignoring case.
        if (ctx.CteColumnReads.IsRead(dropped.Variable, dropped.CteName)) return true;

        return ctx.CteNameManager.VariableObject.TryGetValue(dropped.Variable, out var objectName)
               && string.Equals(objectName, dropped.CteName, StringComparison.OrdinalIgnoreCase);
    }
}
