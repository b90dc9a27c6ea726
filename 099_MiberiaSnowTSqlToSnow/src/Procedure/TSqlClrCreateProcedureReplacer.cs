/*
 * Matches CREATE PROCEDURE statements whose T-SQL routine body names an external CLR
 * implementation, for both the Sy->Snow and TSql->Snow pipelines, and runs at the highest
 * priority. It keeps the node unchanged and decorates it with a ClrProcedureRemoved issue.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Procedure;

/// <summary>
/// Marks CLR procedures, which are not supported, as removed
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlClrCreateProcedureReplacer : TopLevelUnitReplaceAstDelegate<SqlCreateProcedure, SqlCreateProcedure, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.HIGHEST;

    protected override bool IsApplicable(SqlCreateProcedure node, TSqlToSnowContext context)
    {
        // Any other body shape, or a TSqlRoutineBody without ExternalName, returns false and
        // leaves the procedure to other replacers.
        return node.RoutineBody is TSqlRoutineBody tSqlRoutineBody && tSqlRoutineBody.ExternalName.HasValue;
    }

    /// <summary>
    /// Passing false to SkipChildren keeps the procedure's children in the visit.
    /// </summary>
    protected override void InitTopLevelDependencies(SqlCreateProcedure node, TSqlToSnowContext ctx)
      => ctx.Visitor.SkipChildren(false);

    protected override bool ReplaceTopLevel(SqlCreateProcedure node, TSqlToSnowContext ctx, out SqlCreateProcedure result)
    {
        // The result is the same node, so the statement stays in the output and carries only the
        // issue mark.
        result = node;
        ctx.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ClrProcedureRemoved);
        return true;
    }
}
