/*
 * Forms the abstract base for set-operation queries, extending SqlSetQuery with an optional Limit
 * clause while passing order-by, offset and fetch-first handling on to the base class.
 * Constructors store Limit themselves and read InitToken. Copying is routed through the abstract
 * CopySetQuery, so each subclass decides how its own members are copied.
 */
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
  public abstract class PgSetQuery : SqlSetQuery
  {
    /// <summary>
    /// The attribute names OrderBy as the member that Limit follows.
    /// </summary>
    [Compound.After("OrderBy")]
    public readonly Option<SqlLimitClause> Limit;

    //
    // Summary:
    //     The name to use in the XML representation.
    public new const string NodeName = "SetQuery";

    [ExcludeFromCodeCoverage]
    protected abstract PgSetQuery CopySetQuery(
      Option<SqlOrderBy>? orderBy,
      Option<SqlLimitClause>? limit,
      Option<SqlResultOffsetClause>? resultOffset,
      Option<SqlFetchFirstClause>? fetchFirstClause,
      ICopyTrackerTokenSource trackerTokenSource);

    /// <summary>
    /// Limit is kept here and is not passed to the base constructor, which receives only orderBy,
    /// resultOffset and fetchFirstClause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgSetQuery(
      Option<SqlOrderBy> orderBy, Option<SqlLimitClause> limit, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, int __filler)
    : base(orderBy, resultOffset, fetchFirstClause, 0)
    {
      _ = InitToken;
      Limit = limit;
    }

    [ExcludeFromCodeCoverage]
    protected PgSetQuery(
      ref LocationInfo locationInfo, Option<SqlOrderBy> orderBy, Option<SqlLimitClause> limit, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause)
      : base(ref locationInfo, orderBy, resultOffset, fetchFirstClause)
    {
      _ = InitToken;
      Limit = limit;
    }

    /// <summary>
    /// The error constructors here and below leave Limit at its default value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgSetQuery(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected PgSetQuery(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected PgSetQuery(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected PgSetQuery(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    /// <summary>
    /// All arguments, including nulls, are forwarded unchanged to CopySetQuery, so what a null
    /// argument means is decided by the subclass.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgSetQuery Copy(
      Option<SqlOrderBy>? orderBy = null,
      Option<SqlLimitClause>? limit = null,
      Option<SqlResultOffsetClause>? resultOffset = null,
      Option<SqlFetchFirstClause>? fetchFirstClause = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      return CopySetQuery(
        orderBy, limit, resultOffset, fetchFirstClause, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return PgLanguageServices.Instance; } }
    /// <summary>
    /// Set by the static constructor from PgLanguageServices.InitToken and read by every
    /// constructor of this class.
    /// </summary>
    private static readonly Nil InitToken;

    static PgSetQuery()
    {
      InitToken = PgLanguageServices.InitToken;
    }
  }
}
