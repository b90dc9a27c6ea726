using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using ISymbolResolver = Miberia.Common.SymbolTable.Interfaces.ISymbolResolver;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export($"{SourceLanguages.TSql}->{SourceLanguages.Snow}", typeof(IExtensibleAstDelegate))]
[Export($"{SourceLanguages.Sy}->{SourceLanguages.Snow}", typeof(IExtensibleAstDelegate))]
/// <summary>
///  Replaces equivalent date functions (DAY(), MONTH(), YEAR(), etc.) and adds the necessary casting.
/// </summary>
public class TSqlEquivalentDateFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// HashSet containing supported date functions that require transformation to Snowflake.
    private HashSet<string> EquivalenceMapping => new(StringComparer.OrdinalIgnoreCase)
    {
        "DAY",
        "MONTH",
        "YEAR"
    };

    protected override object[] GetSelectionKeys()
    {
        var functionKeys = EquivalenceMapping.ToArray();

        return functionKeys;
    }

    /// <summary>
    /// The selection keys already filter by name, so this check mostly repeats it with
    /// case-insensitive matching.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        //Pre Conditions: IsApplicableSelectionKey function already checks if the function name is supported and node is SqlFunctionExpr.
        //Check if the function name matches one of the supported date functions.
        var functionName = node.GetFunctionName();
        return EquivalenceMapping.Contains(functionName);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
      var nameExpr = Sql.SingleNameExpr(node.GetFunctionName());
      // Only the first argument is kept and wrapped in a timestamp cast; a call with no arguments
      // would throw here, so the caller's selection must guarantee at least one.
      var functionArg = Sql.Argument(DateFunctionUtils.CastToTimestamp(node.ArgumentList.Arguments[0].GetExpression()));
      var argList = Sql.ArgumentList(new List<SqlArgumentBase> { functionArg });
      return Sql.FunctionExpr(nameExpr, argList);
    }
}
