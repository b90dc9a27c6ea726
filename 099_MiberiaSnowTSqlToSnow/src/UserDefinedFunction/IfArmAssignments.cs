using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

/// <summary>
/// Reads an IF/ELSE's ELSE and ELSE IF arms for the variables they assign.
/// </summary>
public static class IfArmAssignments
{
    /// <summary>
    /// True when the ELSE arm, or any ELSE IF arm, assigns the variable.
    /// </summary>
    public static bool ElseAssigns(SqlBaseIf node, string variableName)
    {
        // The ELSE arm is checked before the ELSE IF arms; either one assigning the variable is
        // enough.
        if (node.Else.HasValue && Assigns(node.Else.Value, variableName))
            return true;

        foreach (var elseIf in node.ElseIf)
        {
            if (Assigns(elseIf, variableName))
                return true;
        }

        return false;
    }

    /// <summary>
    /// The variable names assigned anywhere in the ELSE or any ELSE IF arm.
    /// </summary>
    public static HashSet<string> NamesAssignedByOtherArms(SqlBaseIf node)
    {
        // Names compare case-insensitively, so "@X" and "@x" count as one variable.
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        if (node.Else.HasValue)
        {
            Collect(node.Else.Value, names);
        }

        foreach (var elseIf in node.ElseIf)
        {
            Collect(elseIf, names);
        }

        return names;
    }

    private static void Collect(ICompound arm, HashSet<string> names)
    {
        foreach (var name in AssignedNames(arm))
            names.Add(name);
    }

    /// <summary>
    /// The variable names a compound's assignments write —
    /// <c>SET @var = …</c> statements and <c>@var = …</c> assignment
    /// expressions.
    /// </summary>
    private static IEnumerable<string> AssignedNames(ICompound arm)
    {
        // The arm itself is skipped, so only statements nested inside it are inspected.
        foreach (var descendant in arm.DescendentCompounds(includeSelf: false))
        {
            string? name = AssignedName(descendant);
            if (name != null)
                yield return name;
        }
    }

    /// <summary>
    /// Both SET statements and inline assignment expressions count as writes; any other node yields
    /// no name.
    /// </summary>
    private static string? AssignedName(ICompound descendant) =>
        descendant switch
        {
            TSqlSetLocalVariableStatement set =>
                set.VariableName.GetName((NameFormat)15),
            TSqlLocalVariableAssignExpression { Variable: TSqlAtNameExpr at } =>
                at.GetName((NameFormat)15),
            _ => null
        };

    /// <summary>
    /// True when the arm assigns the variable.
    /// </summary>
    private static bool Assigns(ICompound arm, string variableName)
    {
        foreach (var name in AssignedNames(arm))
        {
            if (name.Equals(variableName, StringComparison.OrdinalIgnoreCase))
                return true;
        }

        return false;
    }
}
