using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Replaces an equality that joins legacy catalog objects on their ids with
/// equalities on the natural object key of the referenced objects, or on a
/// default constraint's key linkage.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlLegacyCatalogIdJoinReplacer : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
{
    // The columns that make up an object's natural key.
    private static readonly string[] ObjectKeyColumns =
    [
        "TABLE_SCHEMA",
        "TABLE_NAME",
    ];

    /// <inheritdoc/>
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext ctx)
    {
        // Both sides must be qualified names, as NewNode casts them without checking.
        return (Decorations.GetLegacyCatalogJoinPredicateKind(node, ctx.ItemInstance)
                is Common.LegacyCatalogJoinPredicateKind.IdJoin
            || TSqlDecorations.IsDefaultConstraintKeyJoin(node, ctx.ItemInstance))
            && node.Left is TSqlQualifiedNameExpr && node.Right is TSqlQualifiedNameExpr;
    }

    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        var left = (TSqlQualifiedNameExpr)node.Left;
        var right = (TSqlQualifiedNameExpr)node.Right;
        var kind = TSqlDecorations.GetDefaultConstraintKeyKind(node, ctx.ItemInstance);
        // The default-constraint linkage is tried first; only when it returns null are the schema
        // and table-name equalities built.
        return DefaultConstraintFilter.NaturalKey(kind, left, right, ctx)
            ?? CatalogNaturalKey.Equalities(left, right, ObjectKeyColumns, ctx);
    }
}
