/*
 * Replaces each table factor that resolves, through the system catalog mapper and the context's
 * symbol resolver, to the built-in availability_groups view with an empty derived table. The
 * derived table keeps the view's column names and types. IsApplicable selects the node, and
 * NewNode hands the fixed Projection list to TSqlEmptyRelation.BuildDerivedTable together with the
 * original factor. The column order in Projection is the order of the relation that replaces the
 * view.
 */
#nullable disable
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Choice = Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlImplicitlyTypedValueSpecification>;
using Comments = Zenletia.Common.AST.Comments;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces references to SQL Server's <c>sys.availability_groups</c> catalog view with
/// an empty relation that keeps the view's column names and types.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlAvailabilityGroupsCatalogViewReplacer : TSqlSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableFactor, TSqlToSnowContext>
{
    /// <summary>
    /// Only the bare view name is given here, and IsBuiltinSysObject is what ties it to the system
    /// catalog.
    /// </summary>
    private const string AvailabilityGroupsViewName = "availability_groups";
    private const int UniqueIdentifierLength = 36;
    private const int NameLength = 128;
    private const int ResourceIdLength = 40;
    private const int DescriptionLength = 60;

    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlAvailabilityGroupsCatalogViewReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
        => IsAvailabilityGroupsReference(node, ctx);

    protected override SqlTableFactor NewNode(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
        => BuildEmptyRelation(node);

    private static SqlDerivedTableFactor BuildEmptyRelation(SqlTableOrQueryFactor node)
        => TSqlEmptyRelation.BuildDerivedTable(Projection, node);

    /// <summary>
    /// Each type is stored as a factory and is not a finished node, so a type node is built each
    /// time the factory is invoked and no single instance lives in this static array.
    /// </summary>
    private static readonly ImmutableArray<(string Name, Func<SqlDataType> DataType)> Projection =
    [
        ("group_id", Varchar(UniqueIdentifierLength)),
        ("name", Varchar(NameLength)),
        ("resource_id", Varchar(ResourceIdLength)),
        ("resource_group_id", Varchar(ResourceIdLength)),
        ("failure_condition_level", Number(10)),
        ("health_check_timeout", Number(10)),
        ("automated_backup_preference", Number(3)),
        ("automated_backup_preference_desc", Varchar(DescriptionLength)),
        ("version", Number(5)),
        ("basic_features", Boolean()),
        ("dtc_support", Boolean()),
        ("db_failover", Boolean()),
        ("is_distributed", Boolean()),
        ("cluster_type", Number(3)),
        ("cluster_type_desc", Varchar(DescriptionLength)),
        ("required_synchronized_secondaries_to_commit", Number(10)),
        ("sequence_number", Number(19)),
        ("is_contained", Boolean()),
    ];

    private static Func<SqlDataType> Varchar(int length)
        => () => TSqlEmptyRelation.Sized(SqlTypeAlias.Varchar, length);

    /// <summary>
    /// For example, Number(10) yields NUMBER(10, 0). The scale is always 0, and comma: true puts
    /// the separator between precision and scale.
    /// </summary>
    private static Func<SqlDataType> Number(int precision)
        => () => Sf.NumberType(Sql.DataTypeSize(
            Sql.LiteralPrecision(precision),
            comma: true,
            scale: Sql.LiteralPrecision(0)));

    private static Func<SqlDataType> Boolean()
        => () => TSqlEmptyRelation.Simple(SqlTypeAlias.Boolean);

    /// <summary>
    /// Only the referenced object is checked, and any alias on the factor is ignored.
    /// </summary>
    private bool IsAvailabilityGroupsReference(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        return TSqlSystemCatalogObject.IsBuiltinSysObject(
            node.TableOrQuery,
            AvailabilityGroupsViewName,
            systemCatalogMapper,
            ctx.SymbolResolver);
    }
}
