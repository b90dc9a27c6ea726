/*
 * For each table or query factor that refers to the partitioning-constraints catalog view, it
 * finds a DML ancestor statement. If KeepsColumnNames accepts that statement, the factor is
 * decorated so its column names are kept.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdPartitioningConstraintsViewPreProcess :
    BaseSearchAstDelegate<SqlTableOrQueryFactor, T12PreProcessContext>
{
    protected override bool IsApplicable(SqlTableOrQueryFactor node, T12PreProcessContext ctx)
    {
        return TdPartitioningConstraintsCatalogView.IsViewReference(node);
    }

    protected override void EnterNodeLogic(SqlTableOrQueryFactor node, T12PreProcessContext ctx)
    {
        ICompound topLevelStatement = FindTopLevelStatement(ctx);
        if (topLevelStatement is not null
            && TdPartitioningConstraintsCatalogView.KeepsColumnNames(topLevelStatement))
        {
            TdDecorations.SetKeepsPartitioningConstraintsColumnNames(node, ctx.ItemInstance);
        }
    }

    /// <summary>
    /// The loop keeps overwriting, so the result is the last ISqlDml that GetParents yields. It
    /// returns null when no ancestor is DML, and then the decoration is skipped.
    /// </summary>
    private static ICompound FindTopLevelStatement(T12PreProcessContext ctx)
    {
        ICompound statement = null;
        foreach (ICompound ancestor in ctx.GetParents())
        {
            if (ancestor is ISqlDml)
            {
                statement = ancestor;
            }
        }
        return statement;
    }
}
