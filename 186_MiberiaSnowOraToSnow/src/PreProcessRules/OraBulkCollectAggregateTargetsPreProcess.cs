/*
 * Decides, for each SELECT ... BULK COLLECT INTO that is not directly under a CTE, which
 * collection targets count as aggregate targets, and stores them on the enclosing procedural
 * scope. A ROWID projection is flagged on the select itself, and that flag disqualifies every
 * target of the statement. The scope's target set is loaded or created, so entries from earlier
 * selects or collection type definitions in the same scope are kept. Each qualifying target is
 * added with its type name and element type name. The set is then written back to the scope.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraBulkCollectAggregateTargetsPreProcess : BaseSearchAstDelegate<SqlSelect, OraPreprocessContext>
{
    /// <summary>
    /// Compared case-insensitively against delimiter-free names.
    /// </summary>
    private const string RowId = "ROWID";

    protected override void Visit(SqlSelect node, OraPreprocessContext ctx)
    {
        // Only a CTE as the direct parent excludes the select; the pattern also binds bulkCollect
        // for the rest of the method.
        if (ctx.Parent is SqlWithCte ||
            node.SelectBody.IntoClause is not OraPlBulkCollectIntoClause bulkCollect)
        {
            return;
        }

        // Computed before the scope lookup, so the ROWID flag is set even when no procedural scope
        // exists.
        bool hasRowIdProjection = HasRowIdProjection(node);
        if (hasRowIdProjection)
        {
            OraDecorations.SetBulkCollectHasRowIdProjection(node, ctx.ItemInstance);
        }

        // Without a procedural scope there is nowhere to store targets, so nothing is collected.
        ICompound? scope = OraBulkCollectLoopUtils.GetProceduralScope(ctx);
        if (scope == null)
        {
            return;
        }

        // Reusing the stored set keeps element-type entries added by other rules in this scope.
        IBulkCollectIntoTargets targets =
            OraDecorations.GetBulkCollectIntoTargets(scope, ctx.ItemInstance)
            ?? new BulkCollectIntoTargets();

        foreach (OraPlBulkCollectionItem item in bulkCollect.Arguments.OfType<OraPlBulkCollectionItem>())
        {
            // Items that are not plain names are skipped.
            if (item.Item.Value is not ISqlName name)
            {
                continue;
            }

            string targetName = name.GetName(NameFormat.WithoutDelimiters);
            if (!IsSelectedAggregateTarget(hasRowIdProjection, scope, ctx, targetName))
            {
                continue;
            }

            ISqlTypeSymbol? symbol = ctx.SymbolResolver.GetSymbol<ISqlTypeSymbol>(targetName);
            // An unresolved symbol gives an empty type name, and its element type also stays
            // empty.
            string targetTypeName = symbol?.Type.Name ?? string.Empty;
            string elementTypeName = string.Empty;
            if (symbol?.Type is ISqlCollectionCustomSymbolType collectionType)
            {
                elementTypeName = collectionType.ContentType?.Name ?? string.Empty;
            }

            // An element type registered for the target's type name overrides the one read from
            // the symbol.
            if (targets.TryGetCollectionElementType(targetTypeName, out string aliasedElementType))
            {
                elementTypeName = aliasedElementType;
            }

            targets.AddAggregateTarget(targetName, targetTypeName, elementTypeName);
        }

        // Written back even when no item qualified.
        OraDecorations.SetBulkCollectIntoTargets(scope, ctx.ItemInstance, targets);
    }

    /// <summary>
    /// Rejects every target when ROWID is projected, then whole-row table or cursor collections,
    /// then record collections that some loop exits early from; all other targets qualify.
    /// </summary>
    private static bool IsSelectedAggregateTarget(
        bool hasRowIdProjection,
        ICompound scope,
        OraPreprocessContext ctx,
        string targetName)
    {
        if (hasRowIdProjection)
        {
            return false;
        }

        // Table-type whole-row collections and SELECT * record collections keep row-level loops.
        if (OraCollectionHelper.IsTableRowTypeCollection(ctx.SymbolResolver, targetName) ||
            OraCollectionHelper.IsCursorRowTypeCollection(ctx.SymbolResolver, targetName))
        {
            return false;
        }

        // Record collections are rejected only when both the field lookup succeeds and an
        // early-exit loop exists.
        if (OraCollectionHelper.TryGetRecordCollectionFieldNames(ctx.SymbolResolver, targetName, out _) &&
            HasEarlyExitInTargetLoop(scope, targetName))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Early-exit loops over record collections (e.g. IF arr(i).Id = 2 THEN EXIT;)
    /// need row-level iteration.
    /// </summary>
    private static bool HasEarlyExitInTargetLoop(ICompound scope, string targetName)
    {
        // A one-entry set restricts IsAggregateTargetLoop to loops over this target name alone.
        var target = new BulkCollectIntoTargets();
        target.AddAggregateTarget(targetName, string.Empty, string.Empty);
        return scope.Descendants(false)
            .OfType<OraPlForLoopStatement>()
            .Any(loop => OraBulkCollectLoopUtils.IsAggregateTargetLoop(loop, target) &&
                         OraBulkCollectLoopUtils.HasEarlyExit(loop));
    }

    private static bool HasRowIdProjection(SqlSelect node)
    {
        // Looks both at each column itself and at the names nested in it; for example, a column
        // ROWIDTOCHAR(ROWID) matches through its nested ROWID name.
        foreach (SqlExpr sqlExpr in node.SelectBody.Columns)
        {
            // A column that is itself the name ROWID is caught here, separately from the
            // descendant search below.
            if (sqlExpr is ISqlName name &&
                RowId.Equals(name.GetName(NameFormat.WithoutDelimiters), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (sqlExpr.Descendants(false)
                .OfType<ISqlName>()
                .Any(name => RowId.Equals(name.GetName(NameFormat.WithoutDelimiters), StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }
        }

        return false;
    }
}
