using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Converts invocations of procedures that contain RS transaction control statements.
/// Snowflake cannot preserve those transaction semantics across the converted call boundary.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSCallReplacer :
    TopLevelUnitReplaceAstDelegate<SqlCall, SqlCall, RSToSnowContext>
{
    /// <summary>
    /// Applies only to calls inside a procedure body.
    /// </summary>
    /// <param name="node">Call statement.</param>
    /// <param name="context">Conversion context.</param>
    /// <returns>True when the call is inside a routine-scoped conversion context.</returns>
    protected override bool IsApplicable(SqlCall node, RSToSnowContext context)
        => context.IsInsideProcedure;

    /// <summary>
    /// Adds an EWI when the called procedure was marked for transaction control statements.
    /// The call itself is otherwise left unchanged, preserving the procedure name and arguments.
    /// </summary>
    /// <param name="node">Call statement.</param>
    /// <param name="ctx">Conversion context.</param>
    /// <param name="result">Converted call statement, unchanged unless an EWI is added.</param>
    /// <returns>Always true.</returns>
    protected override bool ReplaceTopLevel(SqlCall node, RSToSnowContext ctx, out SqlCall result)
    {
        // The call is returned as is in every case; only an EWI decoration may be added.
        result = node;

        // Lookup is by the bare routine name, so same-named procedures in other schemas match too.
        var procedureName = node.RoutineInvocation.RoutineName.GetName(NameFormat.SimpleQualified);
        // The map is filled elsewhere with procedures found to hold transaction control
        // statements; a call to one loses those semantics after conversion.
        if (ctx.ProceduresWithTransactionControlStatements.ContainsKey(procedureName))
        {
            EwiProcessor.AddEwiDecoration(
                result,
                ctx,
                IssueName.MissingPgRoutines
            );
        }

        // Returning true even without an EWI marks the call as handled at top level.
        return true;
    }
}
