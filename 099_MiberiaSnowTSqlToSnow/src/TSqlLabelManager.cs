/*
 * Collects label statement builders and variable declarations during conversion and later writes
 * them into a JavaScript target. Labels are appended in the order they were added, and every
 * variable is inserted at the same caller-given index.
 */
using System.Collections.Generic;
using Miberia.Transact.Parser;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;

namespace Miberia.Snow.TSqlToSnow;

public class TSqlLabelManager
{
    private readonly List<JSExpressionStat.Builder> labels;
    private readonly List<JSVarStat> variables;
    internal TSqlLabelManager()
    {
        labels = [];
        variables = [];
    }

    public void AddLabelsToTarget(IBuilderSlot target)
    {
        foreach (var label in labels)
        {
            target.AddWithBuilder<JSExpressionStat, JSExpressionStat.Builder>(label);
        }
    }

    public void AddVariablesToTarget(IBuilderSlot target, int lastIndex)
    {
        foreach (var variable in variables)
        {
            target.Insert(variable, lastIndex);
        }
    }

    public void AddLabel(JSExpressionStat.Builder label)
    {
        labels.Add(label);
    }

    public void AddVariable(JSVarStat variable)
    {
        variables.Add(variable);
    }

    public JSCall GetLabelCall(SqlName node, out string labelName)
    {
        var JS = JSEmit.Instance;
        // Label names are upper-cased JavaScript identifiers, so a label named retry yields the
        // call RETRY() and labelName RETRY.
        labelName = node.GetName(NameFormat.JavaScriptIdentifier).ToUpper();
        return JS.Call(JS.SingleAccess(labelName));
    }
}
