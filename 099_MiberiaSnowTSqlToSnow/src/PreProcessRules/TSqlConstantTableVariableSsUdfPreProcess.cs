using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils.ConstantTableVariable;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Lowers a function whose table variable holds a constant rowset: the
/// declaration and population statements are marked, each read is decorated
/// with its lookup, and all of them are marked as lowered.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public sealed class TSqlConstantTableVariableSsUdfPreProcess
    : BaseSearchAstDelegate<SqlCreateFunction, TSqlPreProcessContext>
{
    /// <summary>
    /// Runs at the same priority as the other function-body rules here.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Priority10;

    protected override bool IsApplicable(SqlCreateFunction node, TSqlPreProcessContext ctx) =>
        ctx.ShouldMigrateToSnowScript;

    protected override void EnterNodeLogic(SqlCreateFunction node, TSqlPreProcessContext ctx)
    {
        // Each admission covers one table variable; declaration and population are marked as
        // statements and as lowered so later stages drop them rather than emit them.
        foreach (TSqlConstantTableVariableRecognizer.Admission admission in TSqlConstantTableVariableRecognizer.Recognize(node))
        {
            TSqlDecorations.MarkConstantTableVariableStatement(admission.Declaration.Stat, ctx.ItemInstance);
            MarkLowered(admission.Declaration, ctx);
            TSqlDecorations.MarkConstantTableVariableStatement(admission.Population.Stat, ctx.ItemInstance);
            MarkLowered(admission.Population, ctx);
            foreach (TSqlConstantTableVariableRecognizer.Read read in admission.Reads)
            {
                // The lookup is attached before the lowered mark, so a later stage that sees the
                // lowered read also finds its replacement.
                TSqlDecorations.SetConstantTableLookup(read.Node, read.Lookup, ctx.ItemInstance);
                MarkLowered(read.Node, ctx);
            }
        }

        base.EnterNodeLogic(node, ctx);
    }

    /// <summary>
    /// Marks the node and all of its descendant compounds as lowered.
    /// </summary>
    private static void MarkLowered(ICompound node, TSqlPreProcessContext ctx)
    {
        // The node itself is marked separately because the descendant walk excludes it.
        Decorations.MarkLoweredInSsUdf(node, ctx.ItemInstance);
        foreach (Compound descendant in node.DescendentCompounds(includeSelf: false))
        {
            Decorations.MarkLoweredInSsUdf(descendant, ctx.ItemInstance);
        }
    }
}
