/*
 * Handles both DATEPART and DATENAME calls by passing every selected call to
 * DateFunctionUtils.DatePartCastBuilder, with no applicability filter of its own.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDatePartFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    private const string DateName = TSqlFunctionNames.DateName;
    private const string DatePart = TSqlFunctionNames.DatePart;

    /// <summary>
    /// TSqlDateNameFunctionReplacer in this document declares Highest priority for the DATENAME key
    /// that this class also selects.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    protected override object[] GetSelectionKeys() => [DatePart, DateName];

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
            => DateFunctionUtils.DatePartCastBuilder(node, ctx);
}
