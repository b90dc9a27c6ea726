/*
 * Rewrites primary-key membership queries that earlier passes stamped with decorations. The join
 * replacer takes a stamped join whose left side is itself a join. It keeps the innermost left
 * source and joins it to the key-rows join built from the stamped columns and indexes aliases. It
 * then warns about each base source in the original chain that is not the columns catalog. The
 * read replacer swaps a stamped call for a read of the stamped indexes alias. Both run only when
 * CanEmitPrimaryKeyMembershipRewrite allows it for the current context.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Replaces the stamped join pair with the inlined <c>#key_rows</c> join in primary-key membership queries.</summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlPrimaryKeyMembershipJoinReplacer : TSqlSingleReplaceAstDelegate<SqlJoinedTable, SqlTableReference, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Base;

    /// <summary>
    /// Both aliases must be stamped and the left side must be a join, because NewNode drops the
    /// whole inner join pair and reuses only its left source.
    /// </summary>
    protected override bool IsApplicable(SqlJoinedTable node, TSqlToSnowContext ctx)
        => TSqlPrimaryKeyMembershipDecorations.CanEmitPrimaryKeyMembershipRewrite(ctx)
            && node.TryGetPrimaryKeyRowsJoin(ctx.ItemInstance, out _, out _)
            && node.TableReference is SqlJoinedTable;

    protected override SqlTableReference NewNode(SqlJoinedTable node, TSqlToSnowContext ctx)
    {
        // Decorations and transformation marks go to the pre-rewrite node when the context
        // supplies one, since the visited node may be a rebuilt copy without the stamps.
        var original = ctx.OriginalNode as SqlJoinedTable ?? node;
        original.TryGetPrimaryKeyRowsJoin(ctx.ItemInstance, out var columnsAlias, out var indexesAlias);
        // IsApplicable already required this shape, so returning the node leaves the tree
        // unchanged if it no longer holds.
        if (node.TableReference is not SqlJoinedTable inner)
        {
            return node;
        }

        original.Join.MarkTransformation(ctx);
        if (original.TableReference is SqlJoinedTable innerOriginal)
        {
            innerOriginal.Join.MarkTransformation(ctx);
        }

        // Example: for node ((base JOIN a) JOIN b), inner is (base JOIN a), and the result is base
        // joined to the key-rows join, so both a and b disappear.
        var transformed = Sql.JoinedTable(
            inner.TableReference,
            TSqlPrimaryKeyMembershipCatalog.BuildKeyRowsJoin(columnsAlias, indexesAlias));
        if (original.TableReference is SqlJoinedTable originalInner)
        {
            // One warning line is added for each listed factor, so two unproven tables yield two
            // comments on the new join.
            foreach (var factor in GetUnprovenBaseFactors(
                originalInner.TableReference,
                columnsAlias,
                ctx.ItemInstance))
            {
                EwiProcessor.AddEwiDecoration(transformed, ctx, IssueName.PossibleRowMembershipTest, CommentPos.Line,
                    $"Join to {factor} in primary-key membership query");
            }
        }

        return transformed;
    }

    /// <summary>
    /// Walks the left spine from the outermost join inward, collecting each joined table factor
    /// except eliminable type-catalog joins, then the base factor, and reverses the list into
    /// source order. Example: ((t1 c JOIN t2 x) JOIN t3 y) with columns alias c collects "t3 y",
    /// "t2 x", skips t1 c, and returns ["t2 x", "t3 y"].
    /// </summary>
    private static List<string> GetUnprovenBaseFactors(
        SqlTableReference baseSource,
        string columnsAlias,
        IDecorable instance)
    {
        var unproven = new List<string>();
        var current = baseSource;
        while (current is SqlJoinedTable joinedTable)
        {
            if (!joinedTable.IsEliminableTypeCatalogJoin(instance)
                && joinedTable.Join is SqlNaturalQualifiedJoin { TableReference2: { HasValue: true } } naturalJoin
                && naturalJoin.TableReference2.Value is SqlTableOrQueryFactor factor)
            {
                AddIfNotColumnCatalog(unproven, factor, columnsAlias);
            }

            current = joinedTable.TableReference;
        }

        if (current is SqlTableOrQueryFactor baseFactor)
        {
            AddIfNotColumnCatalog(unproven, baseFactor, columnsAlias);
        }

        unproven.Reverse();
        return unproven;
    }

    private static void AddIfNotColumnCatalog(
        List<string> unproven,
        SqlTableOrQueryFactor factor,
        string columnsAlias)
    {
        // Aliases are compared without identifier delimiters and ignoring case, so [C] matches c;
        // a factor with no alias gets an empty alias and is listed unless the columns alias is
        // also empty.
        var alias = factor.GetTableAlias()?.GetName(NameFormat.NameOnly) is { } rawAlias
            ? rawAlias.StripIdentifierDelimiters()
            : string.Empty;
        if (!alias.Equals(columnsAlias.StripIdentifierDelimiters(), StringComparison.OrdinalIgnoreCase))
        {
            unproven.Add($"{factor.GetName()?.GetName(NameFormat.FullyQualified)} {alias}");
        }
    }
}

/// <summary>Replaces stamped membership reads with a read against the inlined helper indexes alias.</summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlPrimaryKeyMembershipReadReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Base;

    /// <summary>
    /// The selection key limits this replacer to ISNULL function calls.
    /// </summary>
    protected override object SelectionKey => "ISNULL";

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
        => TSqlPrimaryKeyMembershipDecorations.CanEmitPrimaryKeyMembershipRewrite(ctx)
            && !string.IsNullOrEmpty(node.GetPrimaryKeyMembershipRead(ctx.ItemInstance));

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var original = ctx.OriginalNode as SqlFunctionExpr ?? node;
        // The migration status is recorded on the original call, which the context may supply in
        // place of the rebuilt node.
        original.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        return TSqlPrimaryKeyMembershipCatalog.BuildMembershipRead(
            original.GetPrimaryKeyMembershipRead(ctx.ItemInstance));
    }

    /// <summary>
    /// The whole call is replaced, so its arguments are not visited.
    /// </summary>
    protected override void BeforeChildren(SqlFunctionExpr node, TSqlToSnowContext ctx) => ctx.Visitor.SkipChildren();
}
