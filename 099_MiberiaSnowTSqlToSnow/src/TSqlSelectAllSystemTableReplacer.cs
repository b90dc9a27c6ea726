/*
 * Flags an unqualified SELECT * whose query reads a built-in system source mapped by the system
 * catalog mapper. The SystemColumnsRemap warning carries the first mapped owner key, and the star
 * is left as is. The warning is skipped where the expanded columns cannot change the result. That
 * happens when the star is the select list of certain EXISTS probes, or an argument of COUNT or
 * COUNT_BIG over rows that are already restricted. The file also defines a base for replacers that
 * swap an unqualified catalog view reference for a flagged derived table built by a subclass.
 */
using System.ComponentModel.Composition;
using CommentPos = Zenletia.Common.AST.CommentPos;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Flags unqualified <c>SELECT *</c> queries over already mapped system tables.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSelectAllSystemTableReplacer : TSqlSingleReplaceAstDelegate<TSqlSingleNameExpr, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Null when no ISystemCatalogMapper is exported, because the import allows a default.
    /// </summary>
    internal readonly ISystemCatalogMapper? SystemCatalogMapper;

    public override PriorityLevel SCPriority => PriorityLevel.FinalActions;

    [ImportingConstructor]
    public TSqlSelectAllSystemTableReplacer(
        [Import(AllowDefault = true)] ISystemCatalogMapper? systemCatalogMapper)
    {
        SystemCatalogMapper = systemCatalogMapper;
    }

    protected override bool IsApplicable(TSqlSingleNameExpr node, TSqlToSnowContext ctx)
    {
        if (!node.HasAsterisk || SystemCatalogMapper == null)
        {
            return false;
        }

        var hasMappedSource = SystemColumnSourceScope.TryGetFirstMappedBuiltinSource(
            ctx,
            SystemCatalogMapper,
            out _);
        // A mapped source is required, and the warning is dropped when ExposesNoDifference finds
        // the column list irrelevant.
        return hasMappedSource && !ExposesNoDifference(ctx, SystemCatalogMapper);
    }

    protected override SqlExpr NewNode(TSqlSingleNameExpr node, TSqlToSnowContext ctx)
    {
        if (SystemCatalogMapper == null
            || !SystemColumnSourceScope.TryGetFirstMappedBuiltinSource(
                ctx,
                SystemCatalogMapper,
                out var ownerObjectKey)
            || ExposesNoDifference(ctx, SystemCatalogMapper))
        {
            return node;
        }

        EwiProcessor.AddEwiDecoration(
            node,
            ctx,
            IssueName.SystemColumnsRemap,
            CommentPos.Above,
            ownerObjectKey!);

        return node;
    }

    /// <summary>
    /// When the star's direct parent is a select body, the star is the select list, and only the
    /// three EXISTS probe shapes count. Otherwise the nearest enclosing select must be a
    /// foreign-key identity join scope, or have one mapped source that keeps its row count under
    /// the emitted filter and restricts to foreign-key constraint rows. The star must also sit
    /// inside COUNT or COUNT_BIG.
    /// </summary>
    private static bool ExposesNoDifference(TSqlToSnowContext ctx, ISystemCatalogMapper mapper)
    {
        if (ctx.Parent is SqlSelectBody)
        {
            return IsExistsProbeOverKindReroute(ctx, mapper)
                || IsExistsProbeOverKeyConstraintReroute(ctx, mapper)
                || IsExistsProbeOverListedConstraintRows(ctx);
        }

        var enclosingSelect = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
        if (enclosingSelect is null)
        {
            return false;
        }

        // The check fails unless the select is a foreign-key identity scope or meets all three
        // sole-source conditions.
        if (!enclosingSelect.IsForeignKeyIdentityJoinScope(ctx.ItemInstance)
            && (!SystemColumnSourceScope.TryGetSoleMappedBuiltinSource(
                    enclosingSelect,
                    ctx,
                    mapper,
                    out var soleSourceMapping)
                || soleSourceMapping?.PreservesRowCountWhenFilterEmitted != true
                || !enclosingSelect.RestrictsToForeignKeyConstraintRows(ctx.ItemInstance)))
        {
            return false;
        }

        // Only the nearest enclosing function is tested, so a star inside another function that is
        // nested in COUNT does not match.
        var function = ctx.GetParents().FirstOfType<SqlFunctionExpr>(ctx);
        return function is not null && TSqlFunctionIdentity.IsCountOrCountBigFunction(function);
    }

    /// <summary>
    /// The select's source key must resolve to an object-kind route, and the select must be the
    /// body of the nearest EXISTS. Its joins are then checked with a predicate that matches the
    /// source whose SchemaName.ObjectName equals the stored reroute origin, ignoring case.
    /// </summary>
    private static bool IsExistsProbeOverKindReroute(TSqlToSnowContext ctx, ISystemCatalogMapper mapper)
    {
        if (ctx.Parent is not SqlSelectBody selectBody
            || !TSqlSystemObjectKindRoute.TryResolveByCatalogKey(
                selectBody.GetSourceSystemBuiltinObjectKey(ctx.ItemInstance),
                out _)
            || !IsExistsProbe(ctx, selectBody))
        {
            return false;
        }

        var originObjectKey = selectBody.GetSystemCatalogRerouteOrigin(ctx.ItemInstance);
        return SystemColumnSourceScope.JoinsOnlySchemaCatalog(
            selectBody,
            ctx.SymbolResolver,
            mapper,
            source => $"{source.SchemaName}.{source.ObjectName}".Equals(originObjectKey, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Requires a select restricted to key-constraint rows with a single mapped built-in source,
    /// used as the body of the nearest EXISTS.
    /// </summary>
    private static bool IsExistsProbeOverKeyConstraintReroute(
        TSqlToSnowContext ctx,
        ISystemCatalogMapper mapper)
    {
        if (ctx.Parent is not SqlSelectBody selectBody
            || !selectBody.RestrictsToKeyConstraintRows(ctx.ItemInstance)
            || !SystemColumnSourceScope.TryGetSoleMappedBuiltinSource(
                selectBody,
                ctx,
                mapper,
                out _))
        {
            return false;
        }

        return IsExistsProbe(ctx, selectBody);
    }

    /// <summary>
    /// Requires a single source that resolves to the table-constraints view and a filter that
    /// excludes CHECK rows, inside the nearest EXISTS.
    /// </summary>
    private static bool IsExistsProbeOverListedConstraintRows(TSqlToSnowContext ctx)
    {
        if (ctx.Parent is not SqlSelectBody selectBody
            || !TSqlTableConstraintsTypeRestriction.TryGetSoleSource(
                selectBody,
                out var source)
            || !IsExistsProbe(ctx, selectBody))
        {
            return false;
        }

        return TSqlTableConstraintsTypeRestriction.IsTableConstraintsView(
                ctx.SymbolResolver.GetSymbol<IDdlSymbol>(source!.TableOrQuery.GetName(NameFormat.FullyQualified))!)
            && TSqlTableConstraintsTypeRestriction.ExcludesCheckRows(
                selectBody,
                source);
    }

    /// <summary>
    /// True only when the nearest EXISTS ancestor's subquery body is this same select body object,
    /// so an EXISTS further out does not count.
    /// </summary>
    private static bool IsExistsProbe(
        TSqlToSnowContext ctx,
        SqlSelectBody selectBody)
    {
        var parents = ctx.GetParents();
        var exists = parents.FirstOfType<SqlExistsPredicate>(ctx);
        return exists?.TableSubQuery?.QueryExpression is SqlSelect { SelectBody: var body }
            && ReferenceEquals(body, selectBody);
    }
}

/// <summary>
/// Base for replacers that turn an unqualified read-only <c>sys.</c> catalog view reference into a flagged derived table.
/// </summary>
public abstract class TSqlSysCatalogViewRelationReplacer : TSqlSingleReplaceAstDelegate<
    SqlTableOrQueryFactor, SqlTableFactor, TSqlToSnowContext>
{
    private readonly ISystemCatalogMapper systemCatalogMapper;

    protected TSqlSysCatalogViewRelationReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.FinalActions;

    /// <summary>
    /// AnyKey lets every table-or-query factor reach IsApplicable, where the view name is checked.
    /// </summary>
    protected override object SelectionKey => AnyKey;

    protected abstract string ViewName { get; }

    protected abstract IssueName Issue { get; }

    /// <summary>
    /// No warning arguments by default; subclasses override this to pass values into the issue
    /// text.
    /// </summary>
    protected virtual string[] IssueArguments => [];

    protected sealed override bool IsApplicable(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        // References placed directly under CROSS or OUTER APPLY are left untouched.
        if (ctx.Parent is SqlCrossOuterApplyClause)
        {
            return false;
        }

        // The factor must name the subclass's built-in view, and must carry the
        // schema-qualification decoration with a false value. An undecorated factor is skipped.
        return TSqlSystemCatalogObject.IsBuiltinSysObject(node.TableOrQuery, ViewName, systemCatalogMapper, ctx.SymbolResolver)
            && node.TryGetHaCatalogSchemaQualifiedReference(ctx.ItemInstance, out var isSchemaQualified)
            && !isSchemaQualified;
    }

    protected sealed override SqlTableFactor NewNode(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        // The subclass query is wrapped as a derived table, built with the replaced node, and the
        // warning is attached to the derived table rather than to the factor.
        var derivedFactor = TSqlEmptyRelation.BuildDerivedTable(BuildQuery(), node);
        EwiProcessor.AddEwiDecoration(
            derivedFactor.DerivedTable,
            ctx,
            Issue,
            CommentPos.Line,
            IssueArguments);
        return derivedFactor;
    }

    protected abstract SqlSubQuery BuildQuery();
}
