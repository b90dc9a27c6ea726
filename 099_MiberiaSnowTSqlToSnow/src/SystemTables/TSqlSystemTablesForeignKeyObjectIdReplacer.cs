/*
 * Replaces qualified references that are decorated as foreign-key object id identities. Each one
 * becomes a composite built from the identity columns and qualified by the original table-side
 * name. That composite and the original column name then go through
 * SystemColumnProjectedName.KeepWhenProjectedOutward, and its result replaces the node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesForeignKeyObjectIdReplacer()
    : TSqlSingleReplaceAstDelegate<TSqlQualifiedNameExpr, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.ParentColumnSubstitution;

    protected override bool IsApplicable(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
        => TSqlDecorations.IsForeignKeyObjectIdIdentity(node, ctx.ItemInstance);

    protected override SqlExpr NewNode(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
    {
        var oldTableName = node.Left.GetName(NameFormat.IdentifierMarkName);
        var compositeReplacement = SystemCatalogCompositeColumn.Build(TSqlForeignKeyObjectIdIdentity.IdentityColumns, oldTableName);

        return SystemColumnProjectedName.KeepWhenProjectedOutward(compositeReplacement,
            node.Right.GetName(NameFormat.IdentifierMarkName),
            ctx);
    }

    /// <summary>
    /// The children are skipped, so the name parts of a replaced reference are never visited on
    /// their own.
    /// </summary>
    protected override void BeforeChildren(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
        => ctx.Visitor.SkipChildren();
}
