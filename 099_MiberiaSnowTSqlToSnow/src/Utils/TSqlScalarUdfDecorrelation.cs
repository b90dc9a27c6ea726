using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System.Collections.Frozen;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Recognizes the subqueries in T-SQL scalar <c>UDF</c> bodies that can be hosted in a
/// SQL <c>UDF</c>.
/// </summary>
public static class TSqlScalarUdfDecorrelation
{
    /// <summary>
    /// Name comparer used to compare object and column names.
    /// </summary>
    internal static readonly IdentifierNameComparer NameComparer =
        new( TSqlSymbolKeyFactory.Instance );

    private const string StarProjection = "*";

    private const string FirstRank = "1";

    private const string DescendingDirection = "DESC";

    private const string LastNulls = "LAST";

    /// <summary>
    /// The aggregates a hosted aggregate read may project.
    /// </summary>
    private static readonly FrozenSet<string> HostedAggregateNames = new[]
    {
        "COUNT",
        "COUNT_BIG",
        "MAX" ,
        "MIN" ,
        "SUM" ,
    }.ToFrozenSet( StringComparer.OrdinalIgnoreCase );

    /// <summary>
    /// The families the operands of a tableless extremum must share.
    /// </summary>
    private enum ValueFamily
    {
        Numeric,
        Datetime,
    }

    /// <summary>
    /// Whether <paramref name="node"/> reads a variable or a routine parameter.
    /// </summary>
    /// <param name="node">The query whose reads are inspected.</param>
    /// <returns>
    /// Whether the query references a <c>@</c> name that is not the argument of a
    /// self-reference call.
    /// </returns>
    public static bool ReadsRoutineVariable( SqlSubQuery node )
    {
        // Argument expressions are tracked by instance, not by value, so only the exact node
        // passed to a self-reference call is excused and an equal-looking @name elsewhere still
        // counts.
        HashSet<object> arguments = new HashSet<object>( ReferenceEqualityComparer.Instance );
        foreach( Compound compound in node.DescendentCompounds( false ) )
        {
            if( compound is SqlFunctionExpr function
                && TSqlProcIdSelfReference.IsSelfReferenceCall( function ) )
            {
                SqlExpr? message = FunctionArgumentUtils.GetArgumentAt< SqlArgument >(
                    function, 0 )?.Expr;
                if( message != null )
                {
                    arguments.Add( message );
                    // Only the argument expression itself is excused, and only if the walk reaches
                    // the call before its argument. An @name nested inside a larger argument
                    // expression is still reported as a read.
                    continue;
                }
            }

            // Any other @name counts, whether it is a local variable or a parameter. The method
            // cannot tell the two apart here.
            if( compound is TSqlAtNameExpr name && !arguments.Contains( name ) )
            {
                return true;
            }
        }

        // A query with no @name at all gets here. Callers treat such a query as hostable as it
        // stands.
        return false;
    }

    /// <summary>
    /// Whether the read can be hosted in a SQL <c>UDF</c>.
    /// </summary>
    /// <param name="owner">The compound holding the read.</param>
    /// <param name="node">The scalar read tested for hosting.</param>
    /// <param name="parameterTypes">The routine's parameters and their types.</param>
    /// <returns>
    /// Whether the read reads no routine variable, or is a tableless extremum of
    /// parameters read as a scalar, or is a decorrelatable or pick-latest read used as
    /// one value.
    /// </returns>
    public static bool IsHostableInSqlUdf(
        ICompound owner,
        SqlSubQuery node,
        IReadOnlyDictionary< string, SqlDataType > parameterTypes )
    {
        // A read that depends on no routine variable needs no decorrelation, so it is accepted
        // without checking its shape or how it is consumed.
        if( !ReadsRoutineVariable( node ) )
        {
            return true;
        }

        // The tableless extremum is tested before the other shapes because its derived table would
        // fail the one-table rule in IsDecorrelatableRead.
        if( IsTablelessExtremeOfParameters( node, parameterTypes ) )
        {
            // This is a weaker test than IsReadAsOneValue. It only rules out IN, EXISTS and
            // quantified comparisons.
            return IsReadAsScalar( owner, node );
        }

        // Precedence matters here. The decorrelatable read and its column-or-not-stored-whole test
        // group together, that group is or'ed with the pick-latest read, and only then is the
        // one-value consumption test applied to either. A decorrelatable read assigned whole by
        // SET is accepted only when its column is an @name.
        return ( IsDecorrelatableRead( node, out SqlSelect? _, out SqlExpr? column )
                && ( column is TSqlAtNameExpr || !IsStoredWhole( owner, node ) )
            || IsPickLatestRead( node, out _ ) )
            && IsReadAsOneValue( owner, node );
    }

    /// <summary>
    /// Whether the owner is a <c>SET</c> that assigns the subquery whole.
    /// </summary>
    private static bool IsStoredWhole( ICompound owner, SqlSubQuery read )
    {
        // Parentheses around the assigned expression are stripped before the identity check, so
        // SET @v = ((subquery)) still counts as storing it whole.
        return owner is TSqlSetLocalVariableStatement assignment
            && assignment.Expr.HasValue
            && ReferenceEquals(
                Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion.TSqlIfConversionReader
                    .Unparenthesized( assignment.Expr.Value ),
                read );
    }

    /// <summary>
    /// Whether the subquery is an aggregate read that can be hosted.
    /// </summary>
    /// <param name="owner">The compound holding the read.</param>
    /// <param name="node">The subquery tested for an aggregate hosting.</param>
    /// <returns>
    /// Whether the read projects one hosted aggregate that reads no variable, from one
    /// table, with a <c>WHERE</c> clause, reads a routine variable and is used as one value.
    /// </returns>
    public static bool IsHostedAggregateRead( ICompound owner, SqlSubQuery node )
    {
        if( node.QueryExpression is not SqlSelect query
            || query.SelectBody == null
            || query.SelectBody.Columns?.Count != 1 )
        {
            return false;
        }

        SqlSelectBody body = query.SelectBody;
        // The aggregate itself must read no @name, and neither may the FROM clause. The routine
        // variable the last line demands can therefore only sit in the WHERE clause.
        if( body.Columns.First is not SqlFunctionExpr aggregate
            || !HostedAggregateNames.Contains( aggregate.GetFunctionName() )
            || aggregate.DescendentCompounds( false ).OfType< TSqlAtNameExpr >().Any()
            || body.StartOptions.Count > 0
            || body.GroupByClause != null
            || body.HavingClause != null
            || body.OrderByClause != null
            || body.LimitClause != null
            || body.IntoClause != null
            || body.FromClause == null
            || body.WhereClause == null
            || !HoldsExactlyOneTableReference( body.FromClause )
            || HoldsNestedQuery( query )
            || body.FromClause.DescendentCompounds( false )
                .OfType< TSqlAtNameExpr >().Any() )
        {
            return false;
        }

        // Both conditions are checked last, after the cheap shape tests have ruled out most
        // subqueries.
        return ReadsRoutineVariable( node ) && IsReadAsOneValue( owner, node );
    }

    /// <summary>
    /// Whether no consumer of the read is an <c>IN</c> or <c>EXISTS</c> predicate or a
    /// quantified comparison.
    /// </summary>
    private static bool IsReadAsScalar( ICompound owner, SqlSubQuery read )
    {
        // When the owner is the read itself, there is no consumer between them to check.
        if( ReferenceEquals( owner, read ) )
        {
            return true;
        }

        List< Compound > consumers = new();
        // This returns false when the read is not found under the owner.
        return TryCollectConsumers( (Compound)owner, read, consumers )
            && !consumers.Exists( consumer =>
                consumer is SqlInPredicate or SqlExistsPredicate
                || consumer is SqlComparisonOperation { Alias.HasValue: true } );
    }

    /// <summary>
    /// Whether the subquery is an existence test over one table that can be hosted.
    /// </summary>
    /// <param name="owner">The compound holding the read.</param>
    /// <param name="node">The subquery tested.</param>
    /// <returns>
    /// Whether the subquery projects <c>*</c> or a literal from one table with a
    /// <c>WHERE</c> clause, and is consumed by an <c>EXISTS</c> predicate used as a
    /// condition.
    /// </returns>
    public static bool IsHostedExistenceTest( ICompound owner, SqlSubQuery node )
    {
        if( node.QueryExpression is not SqlSelect query
            || query.SelectBody == null
            || query.SelectBody.Columns?.Count != 1 )
        {
            return false;
        }

        SqlSelectBody body = query.SelectBody;
        // Unlike the aggregate read, the WHERE clause here may reference the variable without any
        // check that it does. Only the FROM clause is kept free of @names.
        if( body.FromClause == null
            || !ProjectsStarOrLiteral( body.Columns.First )
            || body.StartOptions.Count > 0
            || body.GroupByClause != null
            || body.HavingClause != null
            || body.OrderByClause != null
            || body.LimitClause != null
            || body.IntoClause != null
            || body.WhereClause == null
            || !HoldsExactlyOneTableReference( body.FromClause )
            || HoldsNestedQuery( query )
            || body.FromClause.DescendentCompounds( false )
                .OfType< TSqlAtNameExpr >().Any() )
        {
            return false;
        }

        List< Compound > consumers = new();
        // consumers[0] is the direct parent of the subquery, so the subquery must sit immediately
        // under EXISTS. The rest of the path is checked from index 1 upward.
        return TryCollectConsumers( (Compound)owner, node, consumers )
            && consumers.Count > 0
            && consumers[ 0 ] is SqlExistsPredicate
            && ReadsExistenceAsCondition( consumers );
    }

    /// <summary>
    /// The tableless-extremum shape of a value read, destructured: the extreme function
    /// that replaces the <c>MIN</c> or <c>MAX</c>, and the value and condition of each
    /// branch of the derived table the aggregate reads.
    /// </summary>
    public static bool IsTablelessExtremeRead(
        SqlSubQuery node,
        [NotNullWhen( true )] out string? extremeFunction,
        [NotNullWhen( true )] out List< (SqlExpr Value, SqlExpr Condition) >? rows )
    {
        extremeFunction = null;
        rows = null;

        // Ordering, offset or fetch on the outer select would change which value the extremum
        // yields, so each one rejects the read.
        if( node.QueryExpression is not SqlSelect { OrderBy.HasValue: false,
                ResultOffset.HasValue: false, FetchFirstClause.HasValue: false,
                SelectBody: not null } query
            || query.SelectBody.StartOptions.Count > 0
            || query.SelectBody.Columns.Count != 1
            || query.SelectBody.SelectBodyClauses is not [ SqlFromClause
                {
                    Tables:
                    [
                        SqlDerivedTableFactor
                        {
                            DerivedTable: SqlSubQuery derived,
                        } factor,
                    ],
                } ]
            || query.SelectBody.Columns.First is not SqlFunctionExpr
                {
                    ArgumentList:
                    {
                        Arguments:
                        [
                            SqlArgument { Colon.HasValue: false,
                                Expr: SqlExprName { } column },
                        ],
                    },
                } call )
        {
            return false;
        }

        // Only MIN and MAX map to a null-ignoring extreme function. Any other aggregate, such as
        // SUM, is rejected here.
        string? observed = ExtremeFunctionOf( call.GetFunctionName() );
        if( observed == null
            || !TryReadUnionBranches( derived, out List< SqlSelect >? branches ) )
        {
            return false;
        }

        List< (SqlExpr Value, SqlExpr Condition) > collected = new();
        string? valueName = null;
        foreach( SqlSelect branch in branches )
        {
            if( !TryReadTablelessRow( branch, out SqlExpr? value,
                    out SqlExpr? condition, out string? branchValueName ) )
            {
                return false;
            }

            // The first branch that names its value names the derived column.
            valueName ??= branchValueName;
            collected.Add( (value, condition) );
        }

        string? alias = factor.GetName()?.GetName( NameFormat.TSqlQuote );
        // A chain where no branch names its value, such as one made only of literals, has no
        // column the aggregate could name, so it is rejected.
        if( valueName == null
            || !NamesDerivedColumn( column.GetName( NameFormat.TSqlQuote ), alias, valueName ) )
        {
            return false;
        }

        extremeFunction = observed;
        rows = collected;
        return true;
    }

    /// <summary>
    /// Whether the read is a tableless extremum whose operands are all declared
    /// parameters of one value family.
    /// </summary>
    private static bool IsTablelessExtremeOfParameters(
        SqlSubQuery node,
        IReadOnlyDictionary< string, SqlDataType > parameterTypes )
    {
        if( !IsTablelessExtremeRead( node, out string? extremeFunction,
                out List< (SqlExpr Value, SqlExpr Condition) >? rows ) )
        {
            return false;
        }

        ValueFamily? shared = null;

        // Branch conditions are ignored here. Only the projected values have to be parameters.
        foreach( (SqlExpr operand, _) in rows! )
        {
            if( operand is TSqlAtNameExpr placed
                && parameterTypes.TryGetValue(
                    placed.GetName( NameFormat.TSqlQuote ), out SqlDataType type )
                && FamilyOf( type.Value ) is { } family
                && ( shared == null || family == shared ) )
            {
                shared = family;
                continue;
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Whether the name the aggregate refers to is the derived table's output column:
    /// the column under the derived table's alias when qualified, the column itself
    /// otherwise.
    /// </summary>
    private static bool NamesDerivedColumn( string aggregatedName, string? alias, string columnName )
    {
        // A two-part name requires the derived table to carry an alias, and both parts are
        // compared in canonical form. A one-part name matches the column regardless of any alias.
        if( NameComparer.TrySplitTwoPart( aggregatedName, out string qualifier, out string name ) )
        {
            return alias != null
                && string.Equals( qualifier, NameComparer.Canonicalize( alias ),
                    StringComparison.Ordinal )
                && string.Equals( name, NameComparer.Canonicalize( columnName ),
                    StringComparison.Ordinal );
        }

        return NameComparer.Equals( aggregatedName, columnName );
    }

    /// <summary>
    /// The function that replaces the aggregate <paramref name="aggregateName"/>, or
    /// <c>null</c> when it is neither <c>MIN</c> nor <c>MAX</c>.
    /// </summary>
    private static string? ExtremeFunctionOf( string aggregateName )
    {
        if( string.Equals( aggregateName, "MIN", StringComparison.OrdinalIgnoreCase ) )
        {
            return "LEAST_IGNORE_NULLS";
        }
        if( string.Equals( aggregateName, "MAX", StringComparison.OrdinalIgnoreCase ) )
        {
            return "GREATEST_IGNORE_NULLS";
        }

        return null;
    }

    /// <summary>
    /// The value family of a type, or <c>null</c> when it is neither numeric nor a
    /// date or time.
    /// </summary>
    private static ValueFamily? FamilyOf( SqlType type )
    {
        // Types outside these lists, such as character or time types, return null, and that
        // rejects the whole extremum.
        switch( type )
        {
            case SqlType.Bigint:
            case SqlType.Decimal:
            case SqlType.Double:
            case SqlType.Float:
            case SqlType.Real:
            case SqlType.Int:
            case SqlType.Integer:
            case SqlType.Money:
            case SqlType.Numeric:
            case SqlType.Smallint:
            case SqlType.SmallMoney:
            case SqlType.Tinyint:
                return ValueFamily.Numeric;

            case SqlType.Date:
            case SqlType.Datetime:
            case SqlType.SmallDateTime:
            case SqlType.DateTime2:
                return ValueFamily.Datetime;

            default:
                return null;
        }
    }

    /// <summary>
    /// Whether the derived subquery is one plain <c>SELECT</c> or the left-associated
    /// <c>UNION</c> chain the tableless extremum's rows arrive as, its arms in the
    /// order they came out.  Every other set operator, and any ordering the chain is
    /// wrapped in, declines.
    /// </summary>
    private static bool TryReadUnionBranches(
        SqlSubQuery derived,
        [NotNullWhen( true )] out List< SqlSelect >? branches )
    {
        branches = null;
        switch( derived.QueryExpression )
        {
            case SqlSelect single:
                branches = [ single ];
                return true;
            case SqlSetOperation
                {
                    // Only a chain whose leftmost operand is a plain SELECT is read. A nested set
                    // operation on the left rejects.
                    Left: SqlSelect first,
                    OrderBy.HasValue: false,
                    ResultOffset.HasValue: false,
                    FetchFirstClause.HasValue: false,
                } chain:
                List< SqlSelect > parts = new() { first };
                foreach( ISqlQuery part in chain.Parts )
                {
                    // A single EXCEPT, INTERSECT or non-select part anywhere in the chain rejects,
                    // because only UNION rows are treated as alternative candidates.
                    if( part is not SqlSetOperationPart { Operator: SqlUnion,
                            Query: SqlSelect select } )
                    {
                        return false;
                    }

                    parts.Add( select );
                }

                branches = parts;
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// One branch of the derived subquery, as the value it projects, the condition of
    /// its <c>WHERE</c> clause, and the name its output column carries.
    /// </summary>
    private static bool TryReadTablelessRow(
        SqlSelect branch,
        [NotNullWhen( true )] out SqlExpr? value,
        out SqlExpr? condition,
        out string? outputName )
    {
        value = null;
        condition = null;
        outputName = null;
        SqlSelectBody body = branch.SelectBody;
        if( branch.OrderBy.HasValue
            || branch.ResultOffset.HasValue
            || branch.FetchFirstClause.HasValue
            || body.Columns.Count != 1
            || body.StartOptions.Any( option => option is not SqlSetQuantifierAll )
            || body.SelectBodyClauses.Count > 1
            || ( body.SelectBodyClauses.Count == 1
                && body.SelectBodyClauses[ 0 ] is not SqlWhereClause )
            || HoldsNestedQuery( branch ) )
        {
            return false;
        }

        SqlExpr projection = body.Columns.First;
        ( value, outputName ) = projection switch
        {
            SqlExprAlias alias => (alias.Expr, alias.GetAliasName()),
            SqlExprName name => (projection, name.GetName( NameFormat.TSqlQuote )),
            _ => (projection, null),
        };
        condition = body.WhereClause?.Condition;
        // A projected subquery would bring in a read the extremum does not decorrelate, so it
        // rejects the branch even though the out values are set.
        return value is not SqlSubQuery;
    }

    /// <summary>
    /// Whether the expression reads at least one subquery and every subquery it reads
    /// reads a routine variable, is decorrelatable, and is used as one value.
    /// </summary>
    public static bool ReadsOnlyDecorrelatableQueries( SqlExpr value )
    {
        List< SqlSubQuery > reads = value.DescendentCompounds( false )
            .OfType< SqlSubQuery >().ToList();
        // An expression with no subquery returns false, not true, so callers cannot mistake a
        // plain expression for a decorrelatable read.
        return reads.Count > 0 && reads.TrueForAll( read =>
            ReadsRoutineVariable( read )
            && IsDecorrelatableRead( read, out SqlSelect? _, out SqlExpr? _ )
            && IsReadAsOneValue( value, read ) );
    }

    /// <summary>
    /// Whether every compound on the path from <paramref name="owner"/> to the read
    /// consumes the read as one value.
    /// </summary>
    public static bool IsReadAsOneValue( ICompound owner, SqlSubQuery read )
    {
        if( ReferenceEquals( owner, read ) )
        {
            return true;
        }

        List< Compound > consumers = new();
        return TryCollectConsumers( (Compound)owner, read, consumers )
            && consumers.TrueForAll( ConsumesOneValue );
    }

    /// <summary>
    /// Collects the compounds on the path from <paramref name="node"/> down to the
    /// subquery, innermost first.
    /// </summary>
    private static bool TryCollectConsumers(
        Compound node,
        SqlSubQuery read,
        List< Compound > consumers )
    {
        // The search goes depth first and stops at the first path found. Each node is appended on
        // the way back out, so the list runs from the read's parent up to the given node.
        foreach( Compound child in node.Children( false ) )
        {
            if( ReferenceEquals( child, read )
                || TryCollectConsumers( child, read, consumers ) )
            {
                consumers.Add( node );
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Whether a form consumes the subquery as a single value: an unquantified
    /// comparison, a binary operation, a null check, a function or argument, or a
    /// <c>SET</c> statement.
    /// </summary>
    private static bool ConsumesOneValue( Compound node )
    {
        // Alias set on a comparison marks it as quantified, which consumes a set of values, so it
        // fails here.
        return node is SqlComparisonOperation comparison
            ? !comparison.Alias.HasValue
            : node is SqlBinaryOperation or TSqlBinaryOperation or ISqlNullCheck
                or SqlFunctionExpr or SqlArgumentList or SqlArgumentBase
                or TSqlSetLocalVariableStatement;
    }

    /// <summary>
    /// Whether the subquery is a read the correlated decorrelation can host, and the
    /// select and the column it projects.
    /// </summary>
    /// <remarks>
    /// The read projects one plain column from one table, with no set quantifier,
    /// grouping, ordering, limit, <c>INTO</c> or nested query.
    /// </remarks>
    public static bool IsDecorrelatableRead( SqlSubQuery node,
        out SqlSelect? select, out SqlExpr? column )
    {
        select = null;
        column = null;

        // Unlike the other recognizers, this assumes SelectBody is non-null.
        if( node.QueryExpression is not SqlSelect query
            || query.SelectBody.Columns.Count != 1 )
        {
            return false;
        }

        SqlSelectBody body = query.SelectBody;
        // The column must be a bare name, not an expression or alias, and not *. The WHERE clause
        // is not required here.
        if( body.Columns.First is not SqlExprName { } selected
            || selected.GetName( NameFormat.TSqlQuote ) == StarProjection
            || body.StartOptions.Count > 0
            || body.GroupByClause != null
            || body.HavingClause != null
            || body.OrderByClause != null
            || body.LimitClause != null
            || body.IntoClause != null
            || body.FromClause == null )
        {
            return false;
        }

        if( !HoldsExactlyOneTableReference( body.FromClause ) || HoldsNestedQuery( query ) )
        {
            return false;
        }

        select = query;
        column = selected;
        return true;
    }

    /// <summary>
    /// Whether a projection is <c>*</c> or a literal, the projections of an existence
    /// test.
    /// </summary>
    private static bool ProjectsStarOrLiteral( SqlExpr projection ) =>
        projection is SqlExprName name && name.GetName( NameFormat.TSqlQuote ) == StarProjection
        || projection is SqlLiteralExpr;

    /// <summary>
    /// Whether every consumer above the existence test uses it as a condition: a
    /// negation, parentheses, the condition of a <c>WHEN</c>, or a searched
    /// <c>CASE</c> holding that <c>WHEN</c>.
    /// </summary>
    private static bool ReadsExistenceAsCondition( List< Compound > consumers )
    {
        // Index 0 is the EXISTS predicate the caller already checked. Each later entry is judged
        // against the one just below it.
        for( int index = 1; index < consumers.Count; index++ )
        {
            Compound inner = consumers[ index - 1 ];
            bool reused = consumers[ index ] switch
            {
                SqlNot or SqlParenthesizedExpr
                    or SqlParenthesizedBooleanValueExpression => true,
                SqlCaseWhen branch => ReferenceEquals( branch.Condition, inner ),
                SqlCaseExpr caseExpr => !caseExpr.Expr.HasValue && inner is SqlCaseWhen,
                _ => false,
            };
            if( !reused )
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Whether the <c>FROM</c> clause introduces exactly one table, so the query's
    /// rows are a straight read of it and the correlation is relative to that table.
    /// </summary>
    /// <remarks>
    /// A subquery derived table is rejected: the conversion reads one source, not a
    /// derived column set the correlation could be relative to.
    /// </remarks>
    private static bool HoldsExactlyOneTableReference( SqlFromClause from )
    {
        // Descendants are counted, not just top-level tables, so any join brings in a second
        // element and rejects.
        List< SqlFromElement > tables = from.DescendentCompounds( false )
            .OfType< SqlFromElement >().ToList();

        return tables.Count == 1
            && tables[ 0 ] is ISqlTableReference and not SqlDerivedTableFactor;
    }

    /// <summary>
    /// Whether the select holds a select body other than its own.
    /// </summary>
    private static bool HoldsNestedQuery( SqlSelect select )
    {
        // The select's own body is excluded. Any other body, whether in a WHERE, a projection or a
        // derived table, counts as nested.
        return select.DescendentCompounds( false ).OfType< SqlSelectBody >()
            .Any( body => !ReferenceEquals( body, select.SelectBody ) );
    }

    /// <summary>
    /// Whether the inner query projects exactly one plain column and does nothing to
    /// its rows but filter them.
    /// </summary>
    private static bool ProjectsOnePlainColumn(
        SqlSelect query, out SqlExprName picked )
    {
        picked = null!;

        SqlSelectBody body = query.SelectBody;
        // Unlike IsDecorrelatableRead, this one also requires a WHERE clause, which
        // SelectsTheFirstRankedRow reads.
        if( body.Columns.Count != 1
            || body.Columns.First is not SqlExprName column
            || column.GetName( NameFormat.TSqlQuote ) == StarProjection
            || body.StartOptions.Count > 0
            || body.GroupByClause != null
            || body.HavingClause != null
            || body.OrderByClause != null
            || body.LimitClause != null
            || body.IntoClause != null
            || body.FromClause == null
            || body.WhereClause == null )
        {
            return false;
        }

        picked = column;
        return true;
    }

    /// <summary>
    /// Whether the ranked query selects exactly two items from one table and does
    /// nothing else to its rows.
    /// </summary>
    private static bool ProjectsTheRankedPair( SqlSelect ranked )
    {
        SqlSelectBody body = ranked.SelectBody;
        // The two columns are meant to be the picked column and the ranking. Which one is which is
        // settled later, by name and alias.
        return body.Columns.Count == 2
            && body.StartOptions.Count == 0
            && body.GroupByClause == null && body.HavingClause == null
            && body.OrderByClause == null && body.LimitClause == null
            && body.IntoClause == null
            && body.FromClause != null
            && HoldsExactlyOneTableReference( body.FromClause )
            && !HoldsNestedQuery( ranked );
    }

    /// <summary>
    /// Recognizes the pick-latest read: a column selected from a derived table that
    /// ranks its rows with <c>ROW_NUMBER() OVER (ORDER BY column DESC NULLS LAST)</c>,
    /// filtered to the first rank.
    /// </summary>
    public static bool IsPickLatestRead( SqlSubQuery node, out TSqlScalarUdfPickLatestRead? read )
    {
        read = null;

        if( node.QueryExpression is not SqlSelect outer )
        {
            return false;
        }

        SqlSelectBody body = outer.SelectBody;
        // Passing this check guarantees non-null FROM and WHERE clauses, which the next lines
        // dereference.
        if( !ProjectsOnePlainColumn( outer, out SqlExprName picked ) )
        {
            return false;
        }

        if( !HoldsExactlyOneRankedSelect( body.FromClause, out SqlSelect? ranked )
            || !SelectsTheFirstRankedRow( body.WhereClause.Condition, out string rankAlias ) )
        {
            return false;
        }

        return HoldsTheRanking( ranked, picked, rankAlias, out read );
    }

    /// <summary>
    /// Whether the <c>FROM</c> clause is exactly one derived table over a plain
    /// <c>SELECT</c>, and that select.
    /// </summary>
    private static bool HoldsExactlyOneRankedSelect(
        SqlFromClause from, [NotNullWhen( true )] out SqlSelect? ranked )
    {
        ranked = null;
        if( from.Tables is not [ SqlDerivedTableFactor
                { DerivedTable: SqlSubQuery { QueryExpression: SqlSelect select } } ] )
        {
            return false;
        }

        ranked = select;
        return true;
    }

    /// <summary>
    /// Whether the condition is <c>rank = 1</c>, and the name compared to the literal.
    /// </summary>
    private static bool SelectsTheFirstRankedRow( SqlExpr condition, out string rankAlias )
    {
        rankAlias = string.Empty;
        // The literal is compared as text, so only the exact text 1 matches. The rank name must be
        // on the left of =.
        if( condition is not SqlEql { Alias.HasValue: false,
                Left: SqlExprName rank,
                Right: SqlLiteralExpr { } one }
            || one.GetLiteral() != FirstRank )
        {
            return false;
        }

        rankAlias = rank.GetName( NameFormat.TSqlQuote );
        // A rank name that renders empty cannot be matched to an alias, so it rejects.
        return !string.IsNullOrEmpty( rankAlias );
    }

    /// <summary>
    /// Whether the ranked query selects the picked column and a <c>ROW_NUMBER</c>
    /// ranking under the compared alias, and the read it describes.
    /// </summary>
    private static bool HoldsTheRanking(
        SqlSelect ranked,
        SqlExprName picked,
        string rankAlias,
        out TSqlScalarUdfPickLatestRead? read )
    {
        read = null;
        if( !ProjectsTheRankedPair( ranked ) )
        {
            return false;
        }

        List< SqlExpr > columns = ranked.SelectBody.Columns.ToList();
        string pickedName = picked.GetName( NameFormat.TSqlQuote );
        SqlExprName? picking = columns.OfType< SqlExprName >()
            .FirstOrDefault( column => NamesTheSameColumn( column, pickedName ) );
        SqlExprAliasBase? ranking = FindRanking( columns, rankAlias );
        if( picking == null || ranking == null )
        {
            return false;
        }

        // The ranking must be ROW_NUMBER ordered descending with nulls last. Row 1 is then the row
        // with the largest key, which is what MAX_BY returns.
        if( !IsRowNumberRanking( ranking.GetExpression(), out SqlExpr? order ) )
        {
            return false;
        }

        read = new TSqlScalarUdfPickLatestRead
        {
            RankedSelect = ranked,
            PickedColumn = picking,
            OrderExpression = order,
            Aggregate = "MAX_BY",
        };
        return true;
    }

    /// <summary>
    /// Whether the column names the picked column, by its quoted or its informational
    /// name.
    /// </summary>
    private static bool NamesTheSameColumn( SqlExprName column, string pickedName )
    {
        return column.GetName( NameFormat.TSqlQuote ).Equals( pickedName, StringComparison.OrdinalIgnoreCase )
            || column.GetName( NameFormat.Informational )
                .Equals( pickedName, StringComparison.OrdinalIgnoreCase );
    }

    /// <summary>
    /// The column the outer query's predicate compares the rank to.
    /// </summary>
    private static SqlExprAliasBase? FindRanking( IEnumerable< SqlExpr > columns, string rankAlias )
    {
        return columns.OfType< SqlExprAliasBase >()
            .FirstOrDefault( column => NameComparer.Equals( column.GetAliasName(), rankAlias ) );
    }

    /// <summary>
    /// Whether the ranking is a <c>ROW_NUMBER</c> ordered by one key descending with
    /// <c>NULL</c>s last, and that key.
    /// </summary>
    private static bool IsRowNumberRanking( SqlExpr expression, out SqlExpr? order )
    {
        order = null;

        SqlWindowSpecification? window = RowNumberWindow( expression );
        // A single order key only. With a tie-breaker, row 1 would no longer be the row with the
        // plain maximum key.
        if( window == null
            || window.OrderByClause.Value is not SqlOrderBy { Columns:
                [ SqlOrderDirection { Direc:
                    { HasValue: true, Value: SqlAscDescDirection { Direction: var text } },
                  NullsDirec: var nulls,
                  Expr: var key } ] }
            || !text.Text.Equals( DescendingDirection , StringComparison.OrdinalIgnoreCase )
            || !PlacesNullsLast( nulls ) )
        {
            return false;
        }

        order = key;
        return true;
    }

    /// <summary>
    /// Whether the call is no-argument <c>ROW_NUMBER</c>.
    /// </summary>
    private static bool IsZeroArgumentRowNumber( SqlCompositeFunction function )
    {
        return function.ArgumentList.Arguments.Count == 0
            && string.Equals( function.GetFunctionName(), "ROW_NUMBER" , StringComparison.OrdinalIgnoreCase );
    }

    /// <summary>
    /// The window specification after a no-argument <c>ROW_NUMBER</c> function, when the
    /// call is one.
    /// </summary>
    private static SqlWindowSpecification? RowNumberWindow( SqlExpr expression )
    {
        if( expression is not SqlCompositeFunction { PostFunctions: [ SqlOverExpression
                { Expr: SqlWindowNameOrSpecification
                    { NameOrSpec: { HasValue2: true, Value2: SqlWindowSpecification
                        { ExistingWindowName: { HasValue: false },
                          FrameClause: { HasValue: false },
                          OrderByClause: { HasValue: true } } window } } } ] } function
            || !IsZeroArgumentRowNumber( function )
            || !string.Equals( function.GetNodeName(), function.GetFunctionName(),
                StringComparison.OrdinalIgnoreCase ) )
        {
            return null;
        }

        return window;
    }

    /// <summary>
    /// Whether the ordering places rows with a <c>NULL</c> ordering key after every other
    /// row.
    /// </summary>
    private static bool PlacesNullsLast( Option< SqlNullsFirstLast > nullsDirection ) =>
        !nullsDirection.HasValue
        || nullsDirection.Value.NullDirec.Text.Equals( LastNulls , StringComparison.OrdinalIgnoreCase );

}
