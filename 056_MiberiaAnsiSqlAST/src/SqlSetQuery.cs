/*
 * Abstract base for query nodes formed by set operations, holding the optional ORDER BY, result
 * offset and FETCH FIRST clauses that all subclasses share. Copy forwards to the abstract
 * CopySetQuery, so each subclass decides how its own members and these clauses are rebuilt.
 */
namespace Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Represents <b>SqlSetQuery</b>
/// </summary>
public abstract class SqlSetQuery : SqlQuery, ISqlSetQuery
{
	public readonly Option<SqlOrderBy> OrderBy;
	public readonly Option<SqlResultOffsetClause> ResultOffset;
	public readonly Option<SqlFetchFirstClause> FetchFirstClause;
	public new const string NodeName = "SetQuery";

	[ExcludeFromCodeCoverage]
	protected abstract SqlSetQuery CopySetQuery(Option<SqlOrderBy>? orderBy, Option<SqlResultOffsetClause>? resultOffset, Option<SqlFetchFirstClause>? fetchFirstClause, ICopyTrackerTokenSource trackerTokenSource);

	/// <summary>
	/// Each clause argument is a nullable Option defaulting to null, so a caller can leave any of
	/// them out. How null is treated is left to the CopySetQuery override.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlSetQuery Copy(Option<SqlOrderBy>? orderBy = default, Option<SqlResultOffsetClause>? resultOffset = default, Option<SqlFetchFirstClause>? fetchFirstClause = default, ICopyTrackerTokenSource trackerTokenSource = null) =>
		CopySetQuery(orderBy, resultOffset, fetchFirstClause, trackerTokenSource);

	[ExcludeFromCodeCoverage]
	protected SqlSetQuery(Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, int __filler) : base(0)
	{
		OrderBy = orderBy;
		ResultOffset = resultOffset;
		FetchFirstClause = fetchFirstClause;
	}

	/// <summary>
	/// Both non-error constructors assign all three clauses. The error and text constructors below
	/// leave them at their default values.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlSetQuery(ref LocationInfo locationInfo, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause) : base(ref locationInfo, false)
	{
		OrderBy = orderBy;
		ResultOffset = resultOffset;
		FetchFirstClause = fetchFirstClause;
	}

[ExcludeFromCodeCoverage]  protected SqlSetQuery(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

[ExcludeFromCodeCoverage]  protected SqlSetQuery(Sequence<PlainAtom> text) : base(text) {}

[ExcludeFromCodeCoverage]  protected SqlSetQuery(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

[ExcludeFromCodeCoverage]  protected SqlSetQuery(PlainAtom node) : base(node) {}
}
