/*
 * Answers, for a single-variable DECLARE with a literal initializer, whether every mention of that
 * variable in its nearest enclosing routine body, batch or unit sits inside an exist call on it.
 * OnlyExistReferences checks the shape of the declaration and finds the scope.
 * AllReferencesClaimed then collects the nodes allowed to name the variable: the declaration
 * subtree and the subtree of each exist receiver. It rejects the scope if any other @-name node
 * matches the variable.
 */
namespace Miberia.Snow.TSqlToSnow.XML;

using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;

/// <summary>
/// Detects local variable declarations, initialized with a literal, whose only
/// references in the enclosing routine body, batch or unit are <c>exist(...)</c>
/// calls on the variable.
/// </summary>
public static class TSqlXmlDeclareReferenceScan
{
    public static bool OnlyExistReferences(TSqlLocalVariableDeclare declaration, TSqlPreProcessContext context)
    {
        // Multi-variable declares, declares without an initializer, and non-literal initializers
        // are rejected up front, so later steps can assume one name and a constant value.
        if (declaration.VariablesNames.Names.Count != 1
            || !declaration.AssignExpression.HasValue
            || declaration.AssignExpression.Value.Value is not SqlLiteralExpr)
        {
            return false;
        }

        string variableName = declaration.VariablesNames.Names.First().GetName(NameFormat.Unquoted);
        if (string.IsNullOrEmpty(variableName))
        {
            return false;
        }

        // The first matching ancestor in parent order is taken, so the nearest enclosing routine
        // body, batch or unit bounds the search; when there is none, the answer is false.
        Compound scope = context.GetParents().FirstOrDefault(
            context,
            (_, parent) => parent is SqlRoutineBody || parent is TSqlsBatch || parent is TSqlsUnit);
        if (scope == null)
        {
            return false;
        }

        return AllReferencesClaimed(scope, declaration, variableName);
    }

    private static bool AllReferencesClaimed(Compound scope, TSqlLocalVariableDeclare declaration, string variableName)
    {
        // The claimed set starts with the declaration and its subtree, so the variable's own name
        // inside the DECLARE is not counted as an outside reference.
        HashSet<Compound> claimed = declaration.DescendentCompounds(false).ToHashSet<Compound>();
        claimed.Add(declaration);

        bool foundExist = false;
        foreach (SqlDirectInvocation invocation in scope.DescendentCompounds(false).OfType<SqlDirectInvocation>())
        {
            if (IsExistOnVariable(invocation, variableName))
            {
                foundExist = true;
                // The receiver and its whole subtree are claimed, so the @-name node under
                // @x.exist(...) does not fail the second pass.
                claimed.Add(invocation.ValueExpressionPrimary);
                foreach (Compound descendant in invocation.ValueExpressionPrimary.DescendentCompounds(false))
                {
                    claimed.Add(descendant);
                }
            }
        }

        // A variable that is never passed to exist returns false even when it has no other
        // references at all.
        if (!foundExist)
        {
            return false;
        }

        // Second pass: any unclaimed @-name node or @-name expression that names the variable is a
        // disallowed use and makes the result false.
        foreach (Compound node in scope.DescendentCompounds(false))
        {
            if (!claimed.Contains(node) && NamesVariable(node, variableName))
            {
                return false;
            }
        }

        return true;
    }

    private static bool IsExistOnVariable(SqlDirectInvocation invocation, string variableName)
    {
        // The receiver must name the variable before the method name is checked; the name
        // comparison is left to TSqlXmlModifyDeleteIdiom.
        if (!TSqlXmlModifyDeleteIdiom.IsSameVariable(TSqlXmlModifyDeleteIdiom.GetVariableName(invocation.ValueExpressionPrimary), variableName))
        {
            return false;
        }

        string methodName = invocation.MethodName.GetName(NameFormat.Unquoted);
        // Matching ignores case, so EXIST and exist both count; a null method name never matches.
        return methodName != null && methodName.Equals("exist", StringComparison.OrdinalIgnoreCase);
    }

    private static bool NamesVariable(Compound node, string variableName)
    {
        return node switch
        {
            TSqlAtNameExpr atNameExpr => TSqlXmlModifyDeleteIdiom.IsSameVariable(atNameExpr.Name.Text, variableName),
            TSqlAtName atName => TSqlXmlModifyDeleteIdiom.IsSameVariable(atName.Name.Text, variableName),
            _ => false,
        };
    }
}
