using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions;

public static class TSqlObjectPropertyVariableName
{
    /// <summary>
    /// Reports, for every OBJECTPROPERTY read in the batch, the object name a string variable holds.
    /// A read is reported when a declaration states that variable alone, its value is an OBJECT_ID
    /// literal, and every mention of the name in the batch is that declaration or one of those
    /// reads — a mention the collector does not recognize (a reassignment, an argument, a
    /// comparison) makes the count disagree.
    /// </summary>
    public static Dictionary<TSqlAtNameExpr, string> Recover(TSqlsBatch batch)
    {
        var reads = new List<TSqlAtNameExpr>();
        var declarations = new List<SqlLocalVariableDeclare>();
        var mentions = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        Collect(batch, reads, declarations, mentions);

        var resolved = new Dictionary<TSqlAtNameExpr, string>();
        // Without any OBJECTPROPERTY reads there is nothing to resolve, so declarations are not
        // examined.
        if (reads.Count == 0)
        {
            return resolved;
        }

        foreach (var declaration in declarations)
        {
            if (!StatesOneName(declaration, out var variableName, out var writtenName))
            {
                continue;
            }
            var variableReads = reads.Where(read => Named(read, variableName)).ToList();
            // The declaration plus each read should account for every mention; with 2 reads,
            // exactly 3 mentions are required, otherwise the variable may change and is left
            // unresolved.
            var stated = variableReads.Count > 0 && mentions[variableName] == variableReads.Count + 1;
            if (stated)
            {
                foreach (var read in variableReads)
                {
                    resolved[read] = writtenName;
                }
            }
        }
        return resolved;
    }

    private static void Collect(TSqlsBatch batch, List<TSqlAtNameExpr> reads,
        List<SqlLocalVariableDeclare> declarations, Dictionary<string, int> mentions)
    {
        // Each node is classified once as read or declaration, but is counted as a mention
        // independently of that.
        foreach (var compound in batch.DescendentCompounds())
        {
            if (compound is SqlFunctionExpr call && IsObjectPropertyOverVariable(call, out var variable))
            {
                reads.Add(variable!);
            }
            else if (compound is SqlLocalVariableDeclare declaration)
            {
                declarations.Add(declaration);
            }

            // Counts every named node, so a read or declaration is counted only when it exposes
            // the variable's name itself.
            if (compound is ISqlName named && named.GetName() is { Length: > 0 } written)
            {
                mentions.TryGetValue(written, out var count);
                mentions[written] = count + 1;
            }
        }
    }

    private static bool IsObjectPropertyOverVariable(SqlFunctionExpr call, out TSqlAtNameExpr? variable)
    {
        variable = null;
        if (!call.CompareFunctionName("OBJECTPROPERTY", StringComparison.OrdinalIgnoreCase)
            || call.ArgumentList?.Arguments.Count != 2)
        {
            return false;
        }
        // Only a bare variable as first argument qualifies; any other expression gives false.
        variable = call.ArgumentList.Arguments[0].GetExpression() as TSqlAtNameExpr;
        return variable is not null;
    }

    /// <summary>
    /// Reads a declaration that assigns exactly one variable, with an OBJECT_ID literal as its value.
    /// </summary>
    private static bool StatesOneName(SqlLocalVariableDeclare declaration, out string variableName, out string writtenName)
    {
        variableName = string.Empty;
        writtenName = string.Empty;
        var assigned = declaration.GetAssignedVariableNames().ToList();
        var values = declaration.GetAssignedValues().ToList();
        // Multi-variable declarations or ones without a value are skipped, as a value cannot be
        // tied to a single name.
        if (assigned.Count != 1 || assigned[0] is not { } variable || values.Count != 1 || values[0] is not { } value)
        {
            return false;
        }
        variableName = variable.GetName();
        if (string.IsNullOrEmpty(variableName))
        {
            return false;
        }
        return TSqlObjectPropertyObjectName.TryReadObjectIdName(value, out writtenName);
    }

    private static bool Named(TSqlAtNameExpr read, string variableName) =>
        read.GetName().Equals(variableName, StringComparison.OrdinalIgnoreCase);
}
