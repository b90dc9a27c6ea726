/*
 * Runs at lowest priority on each statement that wraps a T-SQL EXECUTE and replaces it with the
 * statement itself followed by the statements that create each output cursor recorded on it by
 * decoration. The statement always comes first, so with no recorded cursors the result is that
 * single statement.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Context = Miberia.Snow.TSqlToSnow.TSqlToSnowContext;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Handles TSqlExecute statements, appending after the statement
/// the statements that create each output cursor parameter.
/// </summary>
[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlExecuteProcedureWithOutParamsReplacer :
    TSqlMultiReplaceAstDelegate<TSqlStat, ISqlStatement, Context>
{
    /// <summary>
    /// Imported with AllowDefault under the TSql-&gt;Snow contract, so it can be null when no
    /// helper is exported.
    /// </summary>
    private readonly IOutParameterHelper OutParameterHelper;

    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    /// <inheritdoc />
    [ImportingConstructor]
    public TSqlExecuteProcedureWithOutParamsReplacer(
        [Import("TSql->Snow", AllowDefault = true)]
        IOutParameterHelper outParameterHelper)
    {
        OutParameterHelper = outParameterHelper;
    }

    protected override bool IsApplicable(TSqlStat node, Context context)
    {
        return node.Stat is SqlExecute execute &&
               execute.ExecuteBody is TSqlExecuteBody;
    }

    protected override ISqlStatement[] NewNodes(TSqlStat node, Context ctx)
    {
        // The call is rewrapped first so that the cursor-creation statements follow it.
        var statements = new List<ISqlStatement> { TSql.Stat(node.Stat, true) };
        foreach (var cursor in TSqlDecorations.GetOutputCursorNames(node.Stat, ctx.ItemInstance))
        {
            // The overload depends on the ordering data: an order column name takes precedence
            // over an OrderBy clause, and with neither the cursor is created without ordering; for
            // example, a cursor with both set uses the column name.
            if (!string.IsNullOrEmpty(cursor.OrderColumnName))
            {
                statements.AddRange(OutParameterHelper.CreateOutputCursorStatements(
                    cursor.CursorName, cursor.TempTableName, cursor.OrderColumnName));
            }
            else if (cursor.OrderBy != null)
            {
                statements.AddRange(OutParameterHelper.CreateOutputCursorStatements(
                    cursor.CursorName, cursor.TempTableName, cursor.OrderBy));
            }
            else
            {
                statements.AddRange(OutParameterHelper.CreateOutputCursorStatements(
                    cursor.CursorName, cursor.TempTableName));
            }
        }
        return statements.ToArray();
    }
}
