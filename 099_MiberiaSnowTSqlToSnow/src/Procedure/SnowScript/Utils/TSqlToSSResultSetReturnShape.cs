/*
 * Decides whether a procedure body returns its result set before anything assigns the
 * ProcedureResultSet variable. The check walks each statement and every node beneath it, and the
 * first node that settles the question wins. An assignment to ProcedureResultSet gives false. A
 * return of a TABLE(...) call or of return_arr gives true.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>
/// Detects a body that returns the result set before the result-set variable is assigned.
/// </summary>
public static class TSqlToSSResultSetReturnShape
{
    /// <summary>
    /// Whether the returned value is a TABLE(...) call or the generated result-set variable.
    /// </summary>
    public static bool IsResultSetReturn(SqlExpr returned)
    {
        // Only the node name of a function call counts, compared ignoring case, so table(...)
        // qualifies and any other call does not.
        if (returned is SqlFunctionExpr call)
        {
            return string.Equals(call.GetNodeName(), "TABLE", StringComparison.OrdinalIgnoreCase);
        }
        // An expression that is not a name becomes null through the as-cast, and IsNamed then
        // returns false.
        return IsNamed(returned as ISqlName, "return_arr");
    }

    public static bool ReturnsTheResultSetBeforeItIsAssigned(IEnumerable<ISqlStatement> statements)
    {
        foreach (var node in SelfAndDescendants(statements))
        {
            // The order of the walk matters: an assignment met first makes the answer false even
            // if a result-set return comes later.
            if (node is ISqlVariableAssignment assignment && AssignsTheResultSet(assignment))
            {
                return false;
            }
            if (node is SqlReturnStatement @return
                && @return.ReturnValue.Value is SqlExpr returned
                && IsResultSetReturn(returned))
            {
                return true;
            }
        }
        // With no assignment and no result-set return, including an empty list, the answer is
        // false.
        return false;
    }

    private static bool AssignsTheResultSet(ISqlVariableAssignment assignment)
    {
        foreach (var name in assignment.GetAssignedVariableNames())
        {
            if (IsNamed(name, "ProcedureResultSet"))
            {
                return true;
            }
        }
        return false;
    }

    private static bool IsNamed(ISqlName? name, string generated)
        => name is not null
            && string.Equals(
                name.GetName(NameFormat.FullyQualifiedName),
                generated,
                StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Each statement and every node beneath it.
    /// </summary>
    private static IEnumerable<IAst> SelfAndDescendants(IEnumerable<ISqlStatement> statements)
    {
        foreach (var statement in statements)
        {
            // A statement that is not an ICompound is skipped, and so is everything beneath it.
            if (statement is not ICompound compound)
            {
                continue;
            }
            yield return compound;
            foreach (var descendant in compound.Descendants(false))
            {
                yield return descendant;
            }
        }
    }
}
