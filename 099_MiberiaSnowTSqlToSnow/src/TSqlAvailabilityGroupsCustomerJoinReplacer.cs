/*
 * Recognises a T-SQL select that projects only availability_groups.name AS
 * CurrentAvailabilityGroup from a three-way inner join, and rewrites it to return a single NULL
 * VARCHAR(128) column under that alias and no rows. IsApplicable first checks the outer shape of
 * the select. TryCollectInnerJoinChain then flattens the join tree into its three leaves. The
 * leaves must match one of two forms. In the source form all three are built-in sys views with
 * fixed aliases. In the transformed form databases is qualified by INFORMATION_SCHEMA and
 * availability_groups has already become an empty derived table.
 */
#nullable disable
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Choice = Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlImplicitlyTypedValueSpecification>;
using Comments = Zenletia.Common.AST.Comments;
using Sequence = Zenletia.Common.AST.Sequence;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Rewrites a select that only projects the current availability group name from the
/// inner join of <c>databases</c>, <c>sys.availability_databases_cluster</c> and
/// <c>sys.availability_groups</c>, so that it returns a NULL name and no rows.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlAvailabilityGroupsCustomerJoinReplacer : TSqlSingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, TSqlToSnowContext>
{
    private const string DatabasesViewName = "databases";
    private const string AvailabilityDatabasesClusterViewName = "availability_databases_cluster";
    private const string AvailabilityGroupsViewName = "availability_groups";
    private const string DatabasesAlias = "databases";
    private const string AvailabilityDatabasesClusterAlias = "availability_databases_cluster";
    private const string AvailabilityGroupsAlias = "availability_groups";
    private const string AvailabilityGroupsNameColumn = "name";
    private const string AvailabilityGroupsGroupIdColumn = "group_id";
    private const string InformationSchemaName = "INFORMATION_SCHEMA";
    private const string CurrentAvailabilityGroupAlias = "CurrentAvailabilityGroup";
    /// <summary>
    /// This is compared case-insensitively with the declared join type name, so INNER and inner
    /// both match.
    /// </summary>
    private const string InnerJoinType = "inner";
    /// <summary>
    /// IsQualifiedColumn needs exactly this many name segments, while IsInformationSchemaTable
    /// needs at least this many.
    /// </summary>
    private const int QualifiedNameMinimumSegmentCount = 2;
    private const int NameLength = 128;

    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlAvailabilityGroupsCustomerJoinReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(SqlSelectBody node, TSqlToSnowContext ctx)
        => node is TSqlSelectBody && IsAvailabilityGroupsCustomerJoin(node, ctx);

    protected override SqlSelectBody NewNode(SqlSelectBody node, TSqlToSnowContext ctx)
    {
        // This builds CAST(NULL AS VARCHAR(128)), so the single output column keeps a string type
        // and the expected alias.
        var nullName = Sql.CastSpecification(
            Sql.CastOperand((Choice)Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))),
            Sql.CastTargetType(Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.Varchar),
                Sql.DataTypeSize(Sql.LiteralPrecision(NameLength)))));
        var currentAvailabilityGroupProjection = Sql.ExprAlias(
            nullName,
            Sql.AsClause(Sql.SimpleName(CurrentAvailabilityGroupAlias), true));

        // The copy keeps the node's other parts. It clears the start options, replaces the column
        // list with the single NULL projection and adds the no-rows filter from TSqlEmptyRelation.
        return node.Copy(
            startOptions: null,
            columns: Sequence.Create<SqlExpr, SqlComma>(currentAvailabilityGroupProjection),
            Sql.SelectBodySequence(TSqlEmptyRelation.BuildNoRowsFilter()),
            ctx);
    }

    private bool IsAvailabilityGroupsCustomerJoin(SqlSelectBody node, TSqlToSnowContext ctx)
    {
        // The whole join tree counts as one FROM entry, so a comma-separated second table fails
        // here.
        var tables = node.FromClause?.Tables;
        if (tables == null ||
            tables.Count != 1 ||
            node.Columns.Count != 1 ||
            node.GroupByClause != null ||
            node.HavingClause != null ||
            node.OrderByClause != null)
        {
            return false;
        }

        if (!IsAvailabilityGroupProjection(node.Columns[0]))
        {
            return false;
        }

        // The leaves are appended left to right, and a chain of any length other than three is
        // rejected.
        var tableReferences = new List<SqlTableReference>();
        if (!TryCollectInnerJoinChain(node.FromClause!.Tables[0], tableReferences) ||
            tableReferences.Count != 3)
        {
            return false;
        }

        // Either form is accepted, so the select matches before or after the availability_groups
        // reference has been replaced by an empty relation.
        return IsSourceJoinChain(tableReferences, ctx) ||
               IsTransformedJoinChain(tableReferences, ctx);
    }

    /// <summary>
    /// The positions are fixed: databases first, then availability_databases_cluster, then
    /// availability_groups. Each must also carry the alias equal to its view name.
    /// </summary>
    private bool IsSourceJoinChain(IReadOnlyList<SqlTableReference> tables, TSqlToSnowContext ctx)
    {
        return tables[0] is SqlTableOrQueryFactor databases &&
               tables[1] is SqlTableOrQueryFactor clusters &&
               tables[2] is SqlTableOrQueryFactor availabilityGroups &&
               IsBuiltinSysTable(databases, DatabasesViewName, DatabasesAlias, ctx) &&
               IsBuiltinSysTable(
                   clusters,
                   AvailabilityDatabasesClusterViewName,
                   AvailabilityDatabasesClusterAlias,
                   ctx) &&
               IsBuiltinSysTable(
                   availabilityGroups,
                   AvailabilityGroupsViewName,
                   AvailabilityGroupsAlias,
                   ctx);
    }

    /// <summary>
    /// In this form the first leaf is matched by its INFORMATION_SCHEMA name, not by catalog
    /// resolution. The third leaf must be a derived table and not a table factor.
    /// </summary>
    private bool IsTransformedJoinChain(IReadOnlyList<SqlTableReference> tables, TSqlToSnowContext ctx)
    {
        return tables[0] is SqlTableOrQueryFactor databases &&
               tables[1] is SqlTableOrQueryFactor clusters &&
               tables[2] is SqlDerivedTableFactor emptyRelation &&
               IsInformationSchemaTable(databases, DatabasesViewName, DatabasesAlias) &&
               IsBuiltinSysTable(
                   clusters,
                   AvailabilityDatabasesClusterViewName,
                   AvailabilityDatabasesClusterAlias,
                   ctx) &&
               IsAvailabilityGroupsEmptyRelation(emptyRelation);
    }

    /// <summary>
    /// This recurses into the left side before the right. For example, (databases JOIN cluster ON
    /// …) JOIN groups ON … yields [databases, cluster, groups]. Bare table factors and derived
    /// tables are leaves.
    /// </summary>
    private static bool TryCollectInnerJoinChain(SqlFromElement tableReference, List<SqlTableReference> tables)
    {
        if (tableReference is SqlTableOrQueryFactor tableFactor)
        {
            tables.Add(tableFactor);
            return true;
        }

        if (tableReference is SqlDerivedTableFactor derivedTable)
        {
            tables.Add(derivedTable);
            return true;
        }

        // A natural join, a partitioned join, a join without a second table or a join without an
        // ON condition ends the match.
        if (tableReference is not SqlJoinedTable joinedTable ||
            joinedTable.Join is not SqlNaturalQualifiedJoin join ||
            join.Natural.HasValue ||
            join.PartitionBy.HasValue ||
            join.PartitionBy2.HasValue ||
            !join.Specification.HasValue ||
            !join.TableReference2.HasValue ||
            join.Specification.Value is not SqlOnCondition)
        {
            return false;
        }

        // A join without a declared join type is treated as an inner join.
        var joinType = joinedTable.GetDeclaredJoinType()?.GetJoinTypeName();
        // A missing type defaults to "inner" before the comparison, so an undeclared join passes
        // and LEFT fails.
        if (!InnerJoinType.Equals(joinType ?? InnerJoinType, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        return TryCollectInnerJoinChain(joinedTable.TableReference, tables) &&
               TryCollectInnerJoinChain(join.TableReference2.Value, tables);
    }

    /// <summary>
    /// The alias name and the qualified column reference must both match, so the projection
    /// name.CurrentAvailabilityGroup or availability_groups.id is rejected.
    /// </summary>
    private static bool IsAvailabilityGroupProjection(SqlExpr column)
    {
        return column is SqlExprAliasBase alias &&
               CurrentAvailabilityGroupAlias.Equals(alias.GetAliasName(), StringComparison.OrdinalIgnoreCase) &&
               IsQualifiedColumn(alias.Expr, AvailabilityGroupsViewName, AvailabilityGroupsNameColumn);
    }

    /// <summary>
    /// Two name shapes are handled: a TSqlQualifiedNameExpr compared by its left and right parts,
    /// or an ISqlName with exactly two segments. For example, sys.availability_groups.name has
    /// three segments and fails.
    /// </summary>
    private static bool IsQualifiedColumn(SqlExpr expr, string qualifier, string column)
    {
        if (expr is TSqlQualifiedNameExpr qualifiedName)
        {
            return qualifier.Equals(
                       qualifiedName.Left.GetName(NameFormat.WithoutComments).StripIdentifierDelimiters(),
                       StringComparison.OrdinalIgnoreCase) &&
                   column.Equals(
                       qualifiedName.Right.GetName(NameFormat.ExcludeLeadingComments).StripIdentifierDelimiters(),
                       StringComparison.OrdinalIgnoreCase);
        }

        if (expr is not ISqlName name)
        {
            return false;
        }

        var names = name.Names.Select(CommonUtils.StripIdentifierDelimiters).ToList();
        return names.Count == QualifiedNameMinimumSegmentCount &&
               qualifier.Equals(names[0], StringComparison.OrdinalIgnoreCase) &&
               column.Equals(names[1], StringComparison.OrdinalIgnoreCase);
    }

    private bool IsBuiltinSysTable(
        SqlTableOrQueryFactor factor,
        string objectName,
        string expectedAlias,
        TSqlToSnowContext ctx)
    {
        // A factor with no alias gives null here, and the Equals check below then returns false.
        var aliasName = factor.GetTableAlias()?.GetName(NameFormat.ExcludeLeadingComments);
        if (!expectedAlias.Equals(aliasName, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        return TSqlSystemCatalogObject.IsBuiltinSysObject(
            factor.TableOrQuery,
            objectName,
            systemCatalogMapper,
            ctx.SymbolResolver);
    }

    private static bool IsInformationSchemaTable(
        SqlTableOrQueryFactor factor,
        string objectName,
        string expectedAlias)
    {
        // Only the last two segments are checked, so db.INFORMATION_SCHEMA.databases matches as
        // well. A single-segment name is rejected first, which keeps segments[^2] in range.
        var segments = factor.TableOrQuery.Names.Select(CommonUtils.StripIdentifierDelimiters).ToList();
        if (segments.Count < QualifiedNameMinimumSegmentCount)
        {
            return false;
        }

        var aliasName = factor.GetTableAlias()?.GetName(NameFormat.ExcludeLeadingComments);
        return InformationSchemaName.Equals(
                   segments[^2],
                   StringComparison.OrdinalIgnoreCase) &&
               objectName.Equals(segments[^1], StringComparison.OrdinalIgnoreCase) &&
               expectedAlias.Equals(aliasName, StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsAvailabilityGroupsEmptyRelation(SqlDerivedTableFactor derivedTable)
    {
        // This recognises the replaced relation only by its alias, by a group_id column somewhere
        // in its select list and by the presence of a WHERE clause. The full column list is not
        // compared.
        return AvailabilityGroupsViewName.Equals(
                   derivedTable.GetName()?.GetName(NameFormat.ExcludeLeadingComments),
                   StringComparison.OrdinalIgnoreCase) &&
               derivedTable.DerivedTable is SqlSubQuery { QueryExpression: SqlSelect { SelectBody: { } body } } &&
               body.Columns.Any(IsAvailabilityGroupsGroupIdColumn) &&
               body.WhereClause != null;
    }

    private static bool IsAvailabilityGroupsGroupIdColumn(SqlExpr column)
    {
        return column is SqlExprAliasBase { } alias &&
               AvailabilityGroupsGroupIdColumn.Equals(alias.GetAliasName(), StringComparison.OrdinalIgnoreCase);
    }
}
