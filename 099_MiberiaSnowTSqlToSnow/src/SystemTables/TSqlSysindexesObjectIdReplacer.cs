using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlEql, Miberia.AnsiSql.AST.SqlExpr, Miberia.Snow.TSqlToSnow.TSqlToSnowContext, Miberia.Snow.TSqlToSnow.SystemTables.TSqlSysindexesObjectIdContext>;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Rewrites a <c>sysindexes</c> point predicate whose object identity is supplied through a
/// compile-time <c>OBJECT_ID('schema.table')</c> into the equivalent compound predicate over the
/// <c>TABLE_SCHEMA</c> and <c>TABLE_NAME</c> columns of the matched source (the system-metadata
/// query-builder idiom filters by object as <c>WHERE id = OBJECT_ID('dbo.t')</c>). The recognized
/// predicate shape is owned by <see cref="TSqlSysindexesObjectIdPredicate"/>, which this replacer
/// shares with <see cref="TSqlSysindexesIndexNameFilterReplacer"/>.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSysindexesObjectIdReplacer : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext, TSqlSysindexesObjectIdContext>
{
    private readonly ITSqlSysindexesObjectIdPredicate sysindexesObjectIdPredicate;

    /// <summary>
    /// Initializes a new instance of the <see cref="TSqlSysindexesObjectIdReplacer"/> class.
    /// </summary>
    /// <param name="sysindexesObjectIdPredicate">Shared recognizer for sysindexes row-filter proofs.</param>
    [ImportingConstructor]
    public TSqlSysindexesObjectIdReplacer(
        ITSqlSysindexesObjectIdPredicate sysindexesObjectIdPredicate)
    {
        this.sysindexesObjectIdPredicate = sysindexesObjectIdPredicate;
    }

    /// <inheritdoc />
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    /// <inheritdoc />
    protected override object SelectionKey => AnyKey;

    /// <inheritdoc />
    protected override bool IsApplicable(
        SqlEql node,
        TSqlToSnowContext ctx,
        out TSqlSysindexesObjectIdContext localCtx)
    {
        localCtx = default;

        // The recognizer supplies all three values only on a full match, so NewNode always
        // receives a filled context.
        if (!sysindexesObjectIdPredicate.TryRead(node, ctx, out var schemaName, out var tableName, out var qualifier))
        {
            return false;
        }

        localCtx.SchemaName = schemaName;
        localCtx.TableName = tableName;
        localCtx.Qualifier = qualifier;
        return true;
    }

    /// <inheritdoc />
    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx, ref TSqlSysindexesObjectIdContext localCtx)
    {
        // One equality becomes two conjuncts over the same qualifier. For example, `s.id =
        // OBJECT_ID('dbo.t')` becomes `UPPER(s.TABLE_SCHEMA) = UPPER('dbo') AND
        // UPPER(s.TABLE_NAME) = UPPER('t')`.
        return Sql.And(
            TSqlSysindexesUpperNameMatch.Create(localCtx.Qualifier, "TABLE_SCHEMA", localCtx.SchemaName),
            TSqlSysindexesUpperNameMatch.Create(localCtx.Qualifier, "TABLE_NAME", localCtx.TableName));
    }
}
