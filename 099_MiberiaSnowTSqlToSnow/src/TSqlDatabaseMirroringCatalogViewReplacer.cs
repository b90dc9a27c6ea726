using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Converts the builtin sys.database_mirroring catalog view into an empty table factor
/// with an alias. Snowflake does not implement SQL Server's database mirroring monitor; all
/// rows are therefore nonexistent.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDatabaseMirroringCatalogViewReplacer
    : TSqlSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableFactor, TSqlToSnowContext>
{
    /// <summary>
    /// Generic numeric-type width for sys.database_mirroring projection columns.
    /// </summary>
    private const int NumberPrecision = 38;

    /// <summary>
    /// Generic numeric-type scale for sys.database_mirroring projection columns.
    /// </summary>
    private const int NumberScale = 0;

    /// <summary>
    /// SQL Server LSN-compatible numeric width for LSN-shaped projection columns.
    /// </summary>
    private const int LsnPrecision = 25;

    /// <summary>
    /// Width of a uniqueidentifier converted to Snowflake-compatible text.
    /// </summary>
    private const int GuidLength = 36;

    /// <summary>
    /// Storage width for the mirroring_*_desc strings. 60 matches SQL Server's
    /// own max length for these columns.
    /// </summary>
    private const int DescriptionLength = 60;

    /// <summary>
    /// Storage width for partner/witness name strings.
    /// 128 matches SQL Server's own max length.
    /// </summary>
    private const int PartnerNameLength = 128;

    /// <summary>
    /// Resolves imported builtin symbols to their Snowflake empty-table mapping.
    /// </summary>
    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlDatabaseMirroringCatalogViewReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    /// <inheritdoc/>
    public override PriorityLevel SCPriority => PriorityLevel.Obsolete;

    /// <inheritdoc/>
    protected override bool IsApplicable(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        // In the right-hand position of APPLY the reference is left unconverted, because the
        // replacement below is a parenthesized derived table.
        return !IsApplyRightHandSide(ctx)
            && TSqlDatabaseMirroringCatalog.IsDatabaseMirroringCatalog(
                node,
                ctx.SymbolResolver,
                systemCatalogMapper);
    }

    /// <inheritdoc/>
    protected override SqlTableFactor NewNode(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        return BuildEmptyRelation(node);
    }

    /// <summary>
    /// Snowflake rejects parenthesized relation inputs to the right side of APPLY. Keep normal
    /// view references parenthesized, but leave this reference bare in that APPLY-only position.
    /// </summary>
    private static bool IsApplyRightHandSide(TSqlToSnowContext ctx) =>
        ctx.Parent is SqlCrossOuterApplyClause;

    /// <summary>
    /// Builds a typed empty subquery with the original output column names. Its false predicate
    /// prevents Snowflake from producing an all-NULL outer-joined row if the table becomes a join
    /// operand.
    /// </summary>
    private static SqlDerivedTableFactor BuildEmptyRelation(SqlTableOrQueryFactor node)
    {
        // Each projection entry becomes one CAST(NULL AS type) AS name column, in Projection
        // order. This order fixes the column positions that SELECT * consumers see.
        var projection = Projection.Select(BuildNullColumn).ToList();
        // The third argument carries the WHERE FALSE filter, so the subquery yields zero rows
        // while keeping its typed columns.
        var selectBody = Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(projection, null, false),
            Sql.SelectBodySequence(BuildNoRowsFilter()));
        var subQuery = Sql.SubQuery(Sql.Select(selectBody), true, true);

        // A correlation name is always attached. Dotted column references to the replaced view
        // must still bind after it becomes a derived table.
        return Sql.DerivedTableFactor(
            subQuery,
            TableFactorOptionEmitter.CreateSequence(ResolveCorrelationName(node)));
    }

    /// <summary>
    /// Preserves an explicit AS alias, or supplies the catalog name when only '[schema].[view]' is
    /// present as the correlation name. SQL Server catalog views used with dotted columns resolve
    /// by their object name.
    /// </summary>
    private static SqlAsCorrelationName ResolveCorrelationName(SqlTableOrQueryFactor node)
    {
        // An explicit alias wins. For example, sys.database_mirroring AS m keeps m.
        var existingAlias = node.GetOption<SqlAsCorrelationName>();
        if (existingAlias is not null)
        {
            return existingAlias;
        }

        // Without an alias the last name segment is used. For example, [sys].[database_mirroring]
        // becomes AS database_mirroring, so database_mirroring.mirroring_guid still binds.
        var objectName = CommonUtils.StripIdentifierDelimiters(
            node.TableOrQuery.Names.Last());
        return Sql.AsCorrelationName(true, Sql.SimpleName(objectName));
    }

    /// <summary>
    /// Shape of the SQL Server sys.database_mirroring builtin system-catalog view.
    /// One row per database; the table is empty.
    ///
    /// Type choices:
    ///   - Numeric state/role/sequence columns: NUMBER(38,0).
    ///   - *_desc companions: nvarchar(60).
    ///   - partner/witness names: nvarchar(128).
    ///   - mirroring LSN columns: NUMBER(25,0).
    ///   - mirroring_guid: uniqueidentifier (nvarchar(36) storage).
    /// </summary>
    private static readonly ImmutableArray<(string Name, Func<SqlDataType> Type)> Projection =
    [
        (Name: "database_id", Type: Number()),
        (Name: "mirroring_guid", Type: Varchar(GuidLength)),
        (Name: "mirroring_state", Type: Number()),
        (Name: "mirroring_state_desc", Type: Varchar(DescriptionLength)),
        (Name: "mirroring_role", Type: Number()),
        (Name: "mirroring_role_desc", Type: Varchar(DescriptionLength)),
        (Name: "mirroring_role_sequence", Type: Number()),
        (Name: "mirroring_safety_level", Type: Number()),
        (Name: "mirroring_safety_level_desc", Type: Varchar(DescriptionLength)),
        (Name: "mirroring_safety_sequence", Type: Number()),
        (Name: "mirroring_partner_name", Type: Varchar(PartnerNameLength)),
        (Name: "mirroring_partner_instance", Type: Varchar(PartnerNameLength)),
        (Name: "mirroring_witness_name", Type: Varchar(PartnerNameLength)),
        (Name: "mirroring_witness_state", Type: Number()),
        (Name: "mirroring_witness_state_desc", Type: Varchar(DescriptionLength)),
        (Name: "mirroring_failover_lsn", Type: Number(LsnPrecision)),
        (Name: "mirroring_connection_timeout", Type: Number()),
        (Name: "mirroring_redo_queue", Type: Number()),
        (Name: "mirroring_redo_queue_type", Varchar(DescriptionLength)),
        (Name: "mirroring_end_of_log_lsn", Number(LsnPrecision)),
        (Name: "mirroring_replication_lsn", Number(LsnPrecision)),
    ];

    /// <summary>
    /// Builds a false filter that preserves typed columns without inventing an output row.
    /// </summary>
    private static SqlWhereClause BuildNoRowsFilter() =>
        Sql.WhereClause(Sql.LiteralExpr(Sql.Literal(LiteralValue.False)));

    /// <summary>
    /// Numeric column type (state/role codes and LSNs) as NUMBER(precision, 0).
    /// </summary>
    private static Func<SqlDataType> Number(int precision = NumberPrecision)
    {
        // Number() gives NUMBER(38,0) and Number(LsnPrecision) gives NUMBER(25,0). The lambda
        // reads Sf only when it is invoked. Projection is initialized before Sf in textual order,
        // so this delegate must not be invoked during Projection's own initialization.
        return () => Sf.NumberType(Sql.DataTypeSize(Sql.LiteralPrecision(precision), true, Sql.LiteralPrecision(NumberScale)));
    }

    /// <summary>
    /// String column type (mirroring_*_desc labels) with a SQL Server-compatible text length.
    /// </summary>
    private static Func<SqlDataType> Varchar(int length)
    {
        // Despite the method name, the emitted type is NVARCHAR. For example, Varchar(GuidLength)
        // gives NVARCHAR(36) and Varchar(DescriptionLength) gives NVARCHAR(60). A new type node is
        // built on each invocation.
        return () => Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.NVarchar), Sql.DataTypeSize(Sql.LiteralPrecision(length)));
    }

    /// <summary>
    /// Shared Snowflake emitter used by the projection type delegates.
    /// </summary>
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Casts NULL to the expected column type so Snowflake preserves types in the empty relation.
    /// </summary>
    private static SqlExpr BuildNullColumn((string Name, Func<SqlDataType> Type) projection) =>
        Sql.ExprAlias(
            Sql.CastSpecification(
                Sql.CastOperand(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))),
                Sql.CastTargetType(projection.Type())),
            Sql.AsClause(Sql.SimpleName(projection.Name), true));
}
