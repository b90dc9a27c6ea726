/*
 * Creates modified copies and rewritten versions of an ORDER BY node, both built through
 * TSqlEmit.CreateOrderBy, with Order and By carried over.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

public partial class TSqlOrderBy
{
    [ExcludeFromCodeCoverage]
    public TSqlOrderBy Copy(Sequence<SqlOrderByValue, SqlComma> columns = null, Option<SqlResultOffsetClause>? resultOffset = null, Option<SqlFetchFirstClause>? fetch = null, ICopyTrackerTokenSource trackerTokenSource = null)
    { 
        // A null columns keeps the current sequence. The optional clauses use a nullable Option,
        // so an explicitly empty Option clears a clause while an omitted argument keeps it.
        var node = TSqlEmit.Instance.CreateOrderBy(Order, By, columns ?? Columns, resultOffset.HasValue ? resultOffset.Value : ResultOffset, fetch.HasValue ? fetch.Value : Fetch);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => 
        TSqlEmit.Instance.CreateOrderBy(
            ctx.Apply(Order), 
            ctx.Apply(By), 
            ctx.Apply(Columns), 
            ctx.Apply(ResultOffset),
            ctx.Apply(Fetch)
        );

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TSqlLanguageServices.Instance;
}
