/*
 * Flags XML method calls on T-SQL XML variables. When a variable with an argument list names one
 * of the XML functions in the set and resolves to an XML-typed symbol, the node is kept as it is.
 * It gets an EWI naming the function as not supported. Lowered or derived nodes() shreds are
 * excluded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.XML;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlXmlVariableFactorReplacer : TSqlSingleReplaceAstDelegate<TSqlVariableFactor, TSqlVariableFactor, TSqlToSnowContext>
{
    /// <summary>
    /// Uses the same high priority as the FOR XML subquery replacer.
    /// </summary>
    public override PriorityLevel SCPriority => (PriorityLevel)100;

    protected override bool IsApplicable(TSqlVariableFactor node, TSqlToSnowContext context)
    {
        // A method call needs both an argument list and an @-name with a method part.
        if (!node.ArgumentList.HasValue
            || node.Variable is not TSqlAtName atName)
        {
            return false;
        }

        // Nodes already recognised as nodes() shreds are left untouched by this replacer.
        if (TSqlXmlShredDecorations.IsLoweredXmlNodesShred(node, context.ItemInstance)
            || TSqlXmlShredDecorations.IsDerivedXmlNodesShred(node, context.ItemInstance))
        {
            return false;
        }

        // The symbol key is built from the variable part of the name; the method part is checked
        // separately below.
        var symKey = TSqlSymbolKeyFactory.Instance.CreateKey(atName.Name.Text);
        // For example, @x.value(...) qualifies when @x resolves to an XML-typed symbol, because
        // "value" is in the set.
        if (context.SymbolResolver.GetSymbol(symKey) is ISqlTypeSymbol typeSymbol
            && typeSymbol.Type == SqlType.Xml
            && SupportedXMLFunctions.Contains(atName.RightName.Value.GetEnd().Text))
        {
            return true;
        }

        return false;
    }

    protected override TSqlVariableFactor NewNode(TSqlVariableFactor node, TSqlToSnowContext ctx)
    {
        // The node is returned unchanged in every path; the only effect is the decoration.
        TSqlVariableFactor returnValue = node;

        // The method name is read from the original node. If it is not an @-name with a method
        // part, no EWI is added.
        if (ctx.OriginalNode is not TSqlVariableFactor sqlExpr
            || sqlExpr.Variable is not TSqlAtName sqlAtName
            || !sqlAtName.RightName.HasValue)
        {
            return returnValue;
        }

        var funcName = sqlAtName.RightName.Value.GetEnd().Text;
        // The EWI is placed before the node and names the function, for example "value".
        EwiProcessor.AddEwiDecoration(returnValue, ctx, IssueName.SqlXmlFunctionsNotSupported, CommentPos.Previous, funcName);

        return returnValue;
    }

    /// <summary>
    /// Membership is case-insensitive, so "VALUE" and "Value" both match.
    /// </summary>
    private static readonly HashSet<string> SupportedXMLFunctions = new(StringComparer.OrdinalIgnoreCase)
    {
        "value",
        "query",
        "exist",
        "modify",
        "nodes",
    };
}
