using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Detects Teradata dynamic SQL usages: EXECUTE statements that are not macro executions
/// and calls to DBC.SysExecSQL.
/// </summary>
[Export(typeof(ITdDynamicSqlUsagesHelper))]
public class TdDynamicSqlUsagesHelper : DynamicSqlUsagesHelper, ITdDynamicSqlUsagesHelper
{
    /// <inheritdoc />
    [ImportingConstructor]
    public TdDynamicSqlUsagesHelper(IEwiProcessor ewiProcessor, [Import(typeof(IMigrationDataService), AllowDefault = true)] IMigrationDataService migrationDataService)
        : base(ewiProcessor, migrationDataService)
    {
    }

    /// <inheritdoc />
    protected override bool IsPossibleDynamicSqlUsage(ICompound node, PreProcessContext context)
    {
        // An EXECUTE counts as dynamic SQL only when it does not resolve to a macro; any other
        // node type is never reported.
        return node is SqlExecute executeNode
            ? !TdToSnowTransformationUtilities.IsExecuteMacro(executeNode, context.SymbolResolver)
            : node is SqlCall callNode && ValidateCall(node: callNode);
    }

    /// <summary>
    /// Returns true when the call invokes DBC.SysExecSQL, compared case-insensitively.
    /// </summary>
    private bool ValidateCall(SqlCall node)
    {
        // The name is read without formatting, so a delimited spelling such as "DBC"."SysExecSQL"
        // can give different text and fail this match.
        return node.RoutineInvocation.RoutineName.GetName(NameFormat.None).Equals(value: "DBC.SysExecSQL", comparisonType: StringComparison.OrdinalIgnoreCase);
    }
}
