/*
 * Swaps a table-or-query factor that refers to the database recovery status catalog for a derived
 * table with the same seven columns that never returns a row. IsApplicable asks
 * TSqlDatabaseRecoveryStatusCatalog, using the symbol resolver and the catalog mapper, whether the
 * factor is that catalog. It skips any factor that sits directly under a CROSS/OUTER APPLY.
 * NewNode builds the columns with TSqlEmptyRelation.BuildNullColumn from the name/type pairs and
 * adds a WHERE FALSE filter. It aliases the derived table with the correlation name that
 * TSqlEmptyRelation resolves from the original factor.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using static Miberia.Snow.Common.TableFactorOptionEmitter;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDatabaseRecoveryStatusCatalogViewReplacer
    : TSqlSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableFactor, TSqlToSnowContext>
{
    /// <summary>
    /// Precision 38 with scale 0 makes database_id a NUMBER(38, 0), which holds whole numbers only.
    /// </summary>
    private const int NumberPrecision = 38;
    private const int NumberScale = 0;
    /// <summary>
    /// A GUID's hyphenated text form is 36 characters long.
    /// </summary>
    private const int GuidLength = 36;
    private const int LsnLength = 64;

    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Types are stored as factories, so every query that gets built receives fresh SqlDataType
    /// nodes rather than sharing one instance.
    /// </summary>
    private static readonly ImmutableArray<(string Name, Func<SqlDataType> Type)> Projection =
    [
        ("database_id", Number()),
        ("database_guid", Varchar(GuidLength)),
        ("family_guid", Varchar(GuidLength)),
        ("last_log_backup_lsn", Varchar(LsnLength)),
        ("recovery_fork_guid", Varchar(GuidLength)),
        ("first_recovery_fork_guid", Varchar(GuidLength)),
        ("fork_point_lsn", Varchar(LsnLength))
    ];

    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlDatabaseRecoveryStatusCatalogViewReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        // When the direct parent is a CROSS/OUTER APPLY clause, the factor is left untouched
        // whatever it refers to.
        return !IsApplyRightHandSide(ctx)
               && TSqlDatabaseRecoveryStatusCatalog.IsRecoveryStatusCatalog(
                   node,
                   ctx.SymbolResolver,
                   systemCatalogMapper);
    }

    protected override SqlTableFactor NewNode(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
    {
        return BuildEmptyRelation(node);
    }

    private static bool IsApplyRightHandSide(TSqlToSnowContext ctx)
    {
        return ctx.Parent is SqlCrossOuterApplyClause;
    }

    private static SqlDerivedTableFactor BuildEmptyRelation(SqlTableOrQueryFactor node)
    {
        var projection = Projection.Select(TSqlEmptyRelation.BuildNullColumn).ToList();

        var body = Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(projection),
            Sql.SelectBodySequence(BuildNoRowsFilter()));
        var query = Sql.SubQuery(Sql.Select(body), true, true);
        return Sql.DerivedTableFactor(query, CreateSequence(TSqlEmptyRelation.ResolveCorrelationName(node)));
    }

    private static SqlWhereClause BuildNoRowsFilter()
    {
        return Sql.WhereClause(Sql.LiteralExpr(Sql.Literal(LiteralValue.False)));
    }

    /// <summary>
    /// Each call of the returned factory builds NUMBER(38, 0) through SfEmit, with precision and
    /// scale separated by a comma.
    /// </summary>
    private static Func<SqlDataType> Number()
    {
        return () => Sf.NumberType(Sql.DataTypeSize(
            Sql.LiteralPrecision(NumberPrecision),
            comma: true,
            Sql.LiteralPrecision(NumberScale)));
    }

    /// <summary>
    /// For example, Varchar(36) returns a factory that produces a new VARCHAR(36) node on every
    /// call.
    /// </summary>
    private static Func<SqlDataType> Varchar(int length)
    {
        return () => Sql.SimpleDataType(
            Sql.TypeAliasKeyword(SqlTypeAlias.Varchar),
            Sql.DataTypeSize(Sql.LiteralPrecision(length)));
    }
}
