/*
 * Models the symbolic values the if-conversion tracks as an immutable tree built through static
 * factories. Each node carries a Kind, a Size that grows with the nodes beneath it, and a
 * ReadsQuery flag. ReadsQuery is true for the query-based kinds and propagates upward through
 * Case, Not, NotTrue, And and Or. Which optional properties are set depends on the factory used,
 * and the others keep their defaults.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;
/// A value the machine propagates: an integer, a source expression, NULL, a query lookup or count,
/// or a boolean combination of other values.
public sealed class TSqlIfConversionValue {
    /// <summary>
    /// Size and ReadsQuery are fixed here, and every other property comes from the factory's
    /// initializer.
    /// </summary>
    private TSqlIfConversionValue(TSqlIfConversionValueKind kind, long size, bool readsQuery) {
        this.Kind = kind;
        this.Size = size;
        this.ReadsQuery = readsQuery;
    }

    public TSqlIfConversionValueKind Kind {
        get;
    }
    /// <summary>
    /// A weight, not a plain node count. Integer, Null and QueryCount weigh 1 and QueryValue weighs
    /// 2. Not, And, Or and Case add 1 to their parts, NotTrue adds 3, and Lookup adds 6 to previous
    /// plus any row value. Source takes the size its caller passes. Example: And(Integer(1),
    /// Not(Null)) weighs 1 + 1 + (1 + 1) = 4.
    /// </summary>
    public long Size {
        get;
    }
    public bool ReadsQuery {
        get;
    }
    /// <summary>
    /// Set only by Integer and stays zero for every other kind.
    /// </summary>
    public long Number {
        get; private init;
    }
    public SqlExpr? Expression {
        get; private init;
    }
    public TSqlIfConversionState? State {
        get; private init;
    }
    /// A held store's declared type.
    public SqlDataType? StoreType {
        get; private init;
    }
    public bool StoresTextIntoInteger {
        get; private init;
    }
    /// Kinds Lookup, QueryCount and QueryValue only.
    public TSqlIfConversionQuery? Query {
        get; private init;
    }
    /// Kind Case only.
    public TSqlIfConversionValue? Condition {
        get; private init;
    }
    /// Case's true arm; a Lookup's previous value; the operand of Not, NotTrue, And and Or.
    public TSqlIfConversionValue? First {
        get; private init;
    }
    /// Case's false arm; the right operand of And and Or.
    public TSqlIfConversionValue? Second {
        get; private init;
    }

    /// <summary>
    /// A Source counts as constant only when its expression is a literal. Case, Not, And and the
    /// other combinations never do, even over constant operands.
    /// </summary>
    public bool IsConstant
        => this.Kind is TSqlIfConversionValueKind.Integer or TSqlIfConversionValueKind.Null
        || this is
        {
            Kind: TSqlIfConversionValueKind.Source,
            Expression: SqlLiteralExpr
        };

    /// A Source computed where no path condition applies.
    public bool IsComputedOnEveryCall => this is { Kind: TSqlIfConversionValueKind.Source, State.Path: null };

    /// Kind Lookup only: the column the lookup reads.
    public int Column {
        get; private init;
    }

    /// Kind Lookup only: set by Found.
    public bool IsFound {
        get;
        private init;
    }

    /// Kind Lookup only.
    public TSqlIfConversionValue? RowValue {
        get; private init;
    }

    public static TSqlIfConversionValue Integer(long number)
        => new(TSqlIfConversionValueKind.Integer, 1, false) { Number = number };
    /// <summary>
    /// The state is kept so IsComputedOnEveryCall can tell whether a path condition applied when
    /// the expression was taken.
    /// </summary>
    public static TSqlIfConversionValue Source(SqlExpr expression, TSqlIfConversionState state,
        SqlDataType storeType, long size, bool readsQuery, bool storesTextIntoInteger)
        => new(TSqlIfConversionValueKind.Source, size, readsQuery) {
            Expression = expression,
            State = state,
            StoreType = storeType,
            StoresTextIntoInteger = storesTextIntoInteger
        };
    /// <summary>
    /// One shared instance serves every NULL, and it never reads a query.
    /// </summary>
    public static readonly TSqlIfConversionValue Null = new(TSqlIfConversionValueKind.Null, 1, false);
    /// <summary>
    /// Example: Case(Integer(1), Null, Integer(0)) has Size 1 + 1 + 1 + 1 = 4 and reads a query
    /// only if one of its three parts does.
    /// </summary>
    public static TSqlIfConversionValue Case(TSqlIfConversionValue condition, TSqlIfConversionValue whenTrue, TSqlIfConversionValue otherwise) => new(
        TSqlIfConversionValueKind.Case,
        1 + condition.Size + whenTrue.Size + otherwise.Size,
        condition.ReadsQuery || whenTrue.ReadsQuery || otherwise.ReadsQuery) { Condition = condition, First = whenTrue, Second = otherwise };

    /// `previous` is what the store held before the query bound this value.
    public static TSqlIfConversionValue Lookup(
        TSqlIfConversionQuery query,
        TSqlIfConversionValue previous,
        SqlDataType storeType,
        int column,
        TSqlIfConversionValue? rowValue)
        => new(
            TSqlIfConversionValueKind.Lookup,
            6 + previous.Size + (rowValue?.Size ?? 0),
            readsQuery: true) {
                Query = query,
                First = previous,
                StoreType = storeType,
                Column = column,
                RowValue = rowValue
            };
    /// <summary>
    /// Copies every lookup field unchanged, Size included, and only sets IsFound. The result is
    /// still of kind Lookup.
    /// </summary>
    public static TSqlIfConversionValue Found(TSqlIfConversionValue lookup)
        => new(TSqlIfConversionValueKind.Lookup, lookup.Size, readsQuery: true) {
            Query = lookup.Query,
            First = lookup.First,
            StoreType = lookup.StoreType,
            Column = lookup.Column,
            RowValue = lookup.RowValue,
            IsFound = true
        };
    public static TSqlIfConversionValue QueryCount(TSqlIfConversionQuery query)
        => new(TSqlIfConversionValueKind.QueryCount, 1, readsQuery: true) { Query = query };
    public static TSqlIfConversionValue QueryValue(TSqlIfConversionQuery query, SqlDataType storeType)
        => new(TSqlIfConversionValueKind.QueryValue, 2, readsQuery: true) { Query = query, StoreType = storeType };

    public static TSqlIfConversionValue Not(TSqlIfConversionValue operand)
        => new(TSqlIfConversionValueKind.Not, 1 + operand.Size, operand.ReadsQuery) { First = operand };
    /// <summary>
    /// Weighs 3 more than its operand, where Not weighs only 1 more.
    /// </summary>
    public static TSqlIfConversionValue NotTrue(TSqlIfConversionValue operand)
        => new(TSqlIfConversionValueKind.NotTrue, 3 + operand.Size, operand.ReadsQuery) { First = operand };
    public static TSqlIfConversionValue And(TSqlIfConversionValue left, TSqlIfConversionValue right)
        => new(
            TSqlIfConversionValueKind.And,
            1 + left.Size + right.Size,
            left.ReadsQuery || right.ReadsQuery) { First = left, Second = right };
    public static TSqlIfConversionValue Or(TSqlIfConversionValue left, TSqlIfConversionValue right)
        => new(
            TSqlIfConversionValueKind.Or,
            1 + left.Size + right.Size,
            left.ReadsQuery || right.ReadsQuery) { First = left, Second = right };
}
