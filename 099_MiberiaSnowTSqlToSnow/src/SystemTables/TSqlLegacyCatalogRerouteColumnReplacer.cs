/*
 * Replaces a qualified column reference into a legacy system catalog with the single column name
 * its mapping gives. When no usable mapping exists, it keeps the reference and attaches a
 * conversion-gap issue. IsApplicable and NewNode both read the reroute key from the item instance,
 * and the injected mapper supplies the target column. When the same node is also an object-kind
 * join predicate operand, the rewritten reference also gets a follow-up issue.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using DecorationsClass = Miberia.Snow.Common.Decorations;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlLegacyCatalogRerouteColumnReplacer
    : TSqlSingleReplaceAstDelegate<TSqlQualifiedNameExpr, SqlExpr, TSqlToSnowContext>
{
    readonly ISystemCatalogMapper systemCatalogMapper;

    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    [ImportingConstructor]
    public TSqlLegacyCatalogRerouteColumnReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    /// <summary>
    /// Any node without a non-empty reroute key is left for other delegates.
    /// </summary>
    protected override bool IsApplicable(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
        => !string.IsNullOrEmpty(node.GetLegacyCatalogRerouteKey(ctx.ItemInstance));

    protected override SqlExpr NewNode(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
    {
        string? catalogName = node.GetLegacyCatalogRerouteKey(ctx.ItemInstance);
        string columnName = node.Right.GetName();

        // A rewrite needs exactly one mapped name and a column that is not derived. A mapping to
        // two columns, or a derived column, falls through to the issue below and the original
        // reference is kept.
        if (systemCatalogMapper.TryToMapColumn(catalogName!, columnName, out var mappedColumnNames)
            && mappedColumnNames!.Count == 1
            && !SystemCatalogDerivedColumn.IsDerived(catalogName, columnName))
        {
            var replaced = node.Copy(null, null, TSql.SingleNameExpr(Sql.Ident(mappedColumnNames![0])), ctx);
            // Only object-kind predicate operands get the follow-up issue; other rewritten
            // references are returned without it.
            if (node.GetLegacyCatalogJoinPredicateKind(ctx.ItemInstance)
                == LegacyCatalogJoinPredicateKind.ObjectKind)
            {
                this.EwiProcessor.AddEwiDecoration(replaced, ctx,
                    IssueName.SysSchemaViewHasChangedInSnowflakeFollowUp,
                    CommentPos.Line,
                    Array.Empty<string>()
                );
            }

            return replaced;
        }

        this.EwiProcessor.AddEwiDecoration(node, ctx,
            IssueName.ConversionGapEqualsToCheckOnUnsupportedSystemCatalogColumn,
            CommentPos.Line,
            columnName, catalogName!
        );

        return node;
    }

    protected override void BeforeChildren(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
    {
        // Passing false lets the visitor still enter this node's children.
        ctx.Visitor.SkipChildren(false);
    }
}
