/*
 * Preprocesses each CREATE TABLE. On entry it flags the context as having seen a create or drop.
 * The visit then registers the table with the hybrid constraint registry, the named constraint
 * owner registry and the dropped constraint target index, and decorates computed columns with
 * their resolved collations. Last, when the context carries a dependency graph, it records the
 * table's topological level as an assessment decoration.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Declarations;
using Miberia.Snow.TSqlToSnow.Utils;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.CreateStatementsPreprocess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TSqlCreateTablePreprocess(
    [Import(AllowDefault = true)] ITopologicalLevelHelper topologicalLevelHelper,
    ITSqlDroppedConstraintTargetIndex droppedConstraintTargets
    ) : BaseSearchAstDelegate<SqlCreateTable, TSqlPreProcessContext>
{
    /// <summary>
    /// Imported with AllowDefault; it is called only after the context is found to have a
    /// dependency graph.
    /// </summary>
    internal readonly ITopologicalLevelHelper TopologicalLevelHelper = topologicalLevelHelper;
    private readonly ITSqlDroppedConstraintTargetIndex droppedConstraintTargets = droppedConstraintTargets;

    protected override void EnterNodeLogic(SqlCreateTable node, TSqlPreProcessContext ctx)
    {
        ctx.HasCreateOrDrop = true;
    }

    protected override void Visit(SqlCreateTable node, TSqlPreProcessContext ctx)
    {
        ctx.HybridTableConstraints.RegisterCreateTable(node, ctx);
        ctx.NamedConstraintOwners.RegisterCreateTable(node);
        droppedConstraintTargets.RegisterCreateTable(node);
        SetComputedColumnCollations(node, ctx);
        // Without a dependency graph no level is computed, but the registrations and collation
        // decorations above have already run.
        if (ctx.DependencyGraph == null)
        {
            return;
        }
        var nodeTopologicalLevel = TopologicalLevelHelper.GetNodeTopologicalLevel(node.TableName, ctx);
        AssessmentDecorations.SetDecorationTopologicalLevel(node, ctx.ItemInstance, nodeTopologicalLevel);
    }

    private static void SetComputedColumnCollations(SqlCreateTable node, TSqlPreProcessContext ctx)
    {
        // A table with no contents source, or whose contents are not a column element list, gets
        // no collation decorations.
        if (!node.TableContentsSource.HasValue || node.TableContentsSource.Value is not SqlTableElementList table)
        {
            return;
        }
        foreach (var (column, collation) in TSqlComputedColumnCollationResolver.ResolveComputedColumns(
            table.TableElements.OfType<SqlColumnDefinition>().Where(column => !column.IsError).ToList()))
        {
            TSqlDecorations.SetComputedColumnCollation(column, ctx.ItemInstance, collation);
        }
    }
}
