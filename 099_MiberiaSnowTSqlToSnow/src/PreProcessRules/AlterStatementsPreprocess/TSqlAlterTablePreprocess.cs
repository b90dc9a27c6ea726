/*
 * Registers each ALTER TABLE statement with three shared indexes injected through composition. It
 * also keeps the context's IsInsideAlterTable flag set while the statement's children are
 * traversed, so code that visits those children can read it. On exit, when the context's
 * IfExistsNeeded flag is false, the statement receives the MarkIfExistsNeeded decoration.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.AlterStatementsPreprocess;

/// <summary>
/// Preprocessor that registers ALTER TABLE statements and tracks when they are being traversed
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TSqlAlterTablePreprocess(
    ITSqlDroppedConstraintTargetIndex droppedConstraintTargets,
    ITSqlCrossFileDefaultConstraintIndex crossFileDefaults,
    ITSqlAlteredTableIndex alteredTables)
    : BaseSearchAstDelegate<SqlAlterTableStatement, TSqlPreProcessContext>
{
    private readonly ITSqlDroppedConstraintTargetIndex droppedConstraintTargets = droppedConstraintTargets;
    private readonly ITSqlCrossFileDefaultConstraintIndex crossFileDefaults = crossFileDefaults;
    private readonly ITSqlAlteredTableIndex alteredTables = alteredTables;

    protected override void Visit(SqlAlterTableStatement node, TSqlPreProcessContext ctx)
    {
        // The three registrations do not depend on each other, and only the default constraint
        // index also receives the context.
        droppedConstraintTargets.RegisterAlterTable(node);
        crossFileDefaults.RegisterAlterTable(node, ctx);
        alteredTables.RegisterAlterTable(node);
    }

    protected override void BeforeChildren(SqlAlterTableStatement node, TSqlPreProcessContext ctx)
    {
        ctx.IsInsideAlterTable = true;
    }

    protected override void AfterChildren(SqlAlterTableStatement node, TSqlPreProcessContext ctx)
    {
        // The flag is set to false rather than restored to an earlier value, so it reads false
        // after any ALTER TABLE traversal ends.
        ctx.IsInsideAlterTable = false;
    }

    protected override void ExitNode(SqlAlterTableStatement node, TSqlPreProcessContext ctx)
    {
        if (!ctx.IfExistsNeeded)
        {
            TSqlDecorations.MarkIfExistsNeeded(node, ctx.ItemInstance);
        }
    }
}
