/*
 * Represents a T-SQL ORDER BY clause as an immutable node that extends the ANSI SqlOrderBy with
 * optional result-offset and fetch-first clauses. The validating constructors reject a null Order,
 * By or Columns before the base constructor runs. The error and raw-text constructors leave both
 * optional clauses at their defaults. Children are exposed as five positional slots in source
 * order.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

using ISerializable = System.Runtime.Serialization.ISerializable;

namespace Miberia.Transact.Sql.Ast;

[Category("Query", true, false)]
[GrammarElement("ORDER BY")]
public partial class TSqlOrderBy : SqlOrderBy
{
    public const string NodeName = "OrderBy";

    private static readonly Nil InitToken;

    public readonly Option<SqlResultOffsetClause> ResultOffset;
    public readonly Option<SqlFetchFirstClause> Fetch;

    /// <summary>
    /// Reading TSqlLanguageServices.InitToken here causes that type's static initialization to run.
    /// The constructors touch InitToken, so this static constructor has run before any instance is
    /// built.
    /// </summary>
    static TSqlOrderBy()
    {
        InitToken = TSqlLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlOrderBy(ref LocationInfo locationInfo, SqlKeyword order, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetch)
        : base(ref locationInfo, order, by, columns)
    {
        _ = InitToken;
        ResultOffset = resultOffset;
        Fetch = fetch;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlOrderBy(SqlKeyword order, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetch, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(order, by, columns) ? order : null, by, columns, resultOffset, fetch) { }

    [ExcludeFromCodeCoverage]
    protected TSqlOrderBy(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlOrderBy(SqlKeyword order, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetch)
        : this(MemberValidation(order, by, columns) ? order : null, by, columns, resultOffset, fetch, 0) { }

    /// <summary>
    /// The unused int only tells this unvalidated signature apart from the internal one with the
    /// same member parameters; the serializer calls it with 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlOrderBy(SqlKeyword order, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetch, int __filler)
        : base(order, by, columns, 0)
    {
        _ = InitToken;
        ResultOffset = resultOffset;
        Fetch = fetch;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlOrderBy(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword order, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns)
    {
        // The parameter names are the property names, so the exception identifies the missing
        // member rather than a constructor argument.
        if (order is null) throw new System.ArgumentNullException(nameof(Order), $"{nameof(TSqlOrderBy)} must not contain null members.");
        if (by is null) throw new System.ArgumentNullException(nameof(By), $"{nameof(TSqlOrderBy)} must not contain null members.");
        if (columns is null) throw new System.ArgumentNullException(nameof(Columns), $"{nameof(TSqlOrderBy)} must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlOrderBy(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
    [ExcludeFromCodeCoverage]
    protected TSqlOrderBy(PlainAtom node) : base(node) { _ = InitToken; }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.OrderBy;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot indices follow source order, and indices 3 and 4 are filled from the Options. Any
        // index outside 0..4 throws, which matches SlotCount.
        switch(index) {
            case 0: return slot.Fill((Atom) Order); 
            case 1: return slot.Fill((Atom) By); 
            case 2: return Columns.Fill(ref slot);
            case 3: return ResultOffset.Fill(ref slot);
            case 4: return Fetch.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;
}
