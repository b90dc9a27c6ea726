/*
 * Marks a procedure call as lowered inside a Snowflake Scripting UDF when it stands as a statement
 * directly in a top-level function body and the function is being migrated to Snowflake Scripting.
 * The call must also not sit under an OraPlRoutineElement. The injected recognizer then must
 * report it both as an output write call and as reading only value names. This delegate runs at
 * the highest priority.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreProcess;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public sealed class OraSsUdfDbmsOutputCallPreProcess
    : BaseSearchAstDelegate<OraPlProcedureCall, OraPreprocessContext>
{
    private readonly IOraDbmsOutputWriteCallRecognizer dbmsOutputWriteCallRecognizer;

    [ImportingConstructor]
    public OraSsUdfDbmsOutputCallPreProcess(
        IOraDbmsOutputWriteCallRecognizer dbmsOutputWriteCallRecognizer)
    {
        this.dbmsOutputWriteCallRecognizer = dbmsOutputWriteCallRecognizer;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override bool IsApplicable(OraPlProcedureCall node, OraPreprocessContext ctx) =>
        ctx != null
        && ctx.IsInsideTopLevelFunction
        && ctx.ShouldMigrateToSnowScript
        && ctx.Parent is OraStat
        && !ctx.GetParents().HasOfType<OraPlRoutineElement>(ctx);

    protected override void Visit(OraPlProcedureCall node, OraPreprocessContext ctx)
    {
        // If either recognizer check fails, the call is left undecorated.
        if (dbmsOutputWriteCallRecognizer.IsOutputWriteCall(node, ctx)
            && dbmsOutputWriteCallRecognizer.ReadsOnlyValueNames(node, ctx))
        {
            Decorations.MarkLoweredInSsUdf(node, ctx.ItemInstance);
        }
    }
}
