/*
 * Turns an unqualified column reference that carries a procedures-catalog qualifier decoration
 * into a qualifier-dot-column reference. The column name comes from the catalog mapper's mapping
 * of the procedures table. The rewrite applies only when the mapping yields exactly one target
 * column and the substitution scope admits it. The result goes through SystemColumnProjectedName
 * together with the original column name and ctx.
 */
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// Qualifier-dotted sys.procedures columns rewritten as qualified helper references.
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemProceduresColumnQualifierReplacer
    : TSqlSingleReplaceAstDelegate<TSqlSingleNameExpr, SqlExpr, TSqlToSnowContext>
{
    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlSystemProceduresColumnQualifierReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(TSqlSingleNameExpr node, TSqlToSnowContext ctx)
    {
        var columnName = node.GetName(NameFormat.Unqualified);
        // All four conditions must hold: a non-empty qualifier decoration, a successful column
        // mapping, exactly one mapped column, and an admitted substitution.
        return !string.IsNullOrEmpty(TSqlDecorations.GetSystemProceduresColumnQualifier(node, ctx.ItemInstance))
            && systemCatalogMapper.TryToMapColumn("SYS.PROCEDURES", columnName, out var columns)
            && columns.Count == 1
            && SystemColumnTextSubstitutionScope.AdmitsSubstitution(
                "SYS.PROCEDURES", columnName, ctx, systemCatalogMapper);
    }

    protected override SqlExpr NewNode(TSqlSingleNameExpr node, TSqlToSnowContext ctx)
    {
        // The mapping result is not checked here because IsApplicable has already required it to
        // succeed with a single column, which columns[0] relies on.
        systemCatalogMapper.TryToMapColumn("SYS.PROCEDURES", node.GetName(NameFormat.Unqualified), out var columns);
        // The original unqualified name and ctx are passed along with the new qualified reference,
        // so projected output can use them.
        return SystemColumnProjectedName.KeepWhenProjectedOutward(
            Sql.QualifiedNameExpr(
                Sql.SingleNameExpr((SqlIdent)TSqlDecorations.GetSystemProceduresColumnQualifier(node, ctx.ItemInstance)),
                Sql.SingleNameExpr((SqlIdent)columns[0])),
            node.GetName(NameFormat.Unqualified),
            ctx);
    }

    protected override void BeforeChildren(TSqlSingleNameExpr node, TSqlToSnowContext ctx)
    {
        // Passing false means the node's children are not skipped by the visitor.
        ctx.Visitor.SkipChildren(false);
    }
}
