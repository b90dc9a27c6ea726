using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Rewrites a <c>sysindexes</c> point predicate on the index name (<c>s.NAME = 'obj_name'</c>) into an
/// upper-cased name match on the recognized source (<c>UPPER(s.NAME) = UPPER('obj_name')</c>).
/// This complements <see cref="TSqlSysindexesObjectIdReplacer"/>, which translates the table
/// identity predicate (<c>s.id = object_id(...)</c>); the index-name filter is accepted only beside
/// such an identity conjunct, as recognized by the shared <see cref="ITSqlSysindexesObjectIdPredicate"/>.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSysindexesIndexNameFilterReplacer : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext, TSqlSysindexesIndexNameFilterContext>
{
    /// <summary>
    /// The column is written in upper case. The value is matched case-insensitively after UPPER, as
    /// the class summary shows.
    /// </summary>
    private const string IndexNameColumn = "NAME";

    private readonly ITSqlSysindexesObjectIdPredicate sysindexesObjectIdPredicate;

    /// <summary>
    /// Initializes a new instance of the <see cref="TSqlSysindexesIndexNameFilterReplacer"/> class.
    /// </summary>
    /// <param name="sysindexesObjectIdPredicate">Shared recognizer for sysindexes row-filter proofs.</param>
    [ImportingConstructor]
    public TSqlSysindexesIndexNameFilterReplacer(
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
        out TSqlSysindexesIndexNameFilterContext localCtx)
    {
        // On a decline the local context stays at its default and NewNode is not reached.
        localCtx = default;

        // This succeeds only when an identity conjunct such as `id = OBJECT_ID('dbo.t')` sits in
        // the same AND chain and names the same sysindexes source.
        if (!sysindexesObjectIdPredicate.TryReadIndexNameFilter(node, ctx, out var indexName, out var qualifier))
        {
            return false;
        }

        localCtx.IndexName = indexName;
        localCtx.Qualifier = qualifier;
        return true;
    }

    /// <inheritdoc />
    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx, ref TSqlSysindexesIndexNameFilterContext localCtx)
    {
        // For example, `s.NAME = 'ix_a'` becomes `UPPER(s.NAME) = UPPER('ix_a')`. The qualifier is
        // empty when sysindexes is the only, unaliased FROM source.
        return TSqlSysindexesUpperNameMatch.Create(localCtx.Qualifier, IndexNameColumn, localCtx.IndexName);
    }
}
